/*
 * Drives blend shapes on a skinned mesh for blinking, random facial drift, talking and chosen
 * single morphs. Awake resolves the renderer and schedules two repeating timers. EyeBlinking runs
 * every 3 s and arms a blink, and Ranme runs every 5 s and rerolls the drift parameters. Update
 * then steps the blink and drift each frame, so their speed depends on frame rate. Other public
 * methods write fixed indices or toggle the flags that Update reads.
 */
using UnityEngine;

[System.Serializable]
public class PritetixFaceposer : MonoBehaviour {
public SkinnedMeshRenderer MorpherModel;
private SkinnedMeshRenderer skinnedMeshRenderer;
public bool RandomFace;
public int[] RandomLow;
public int[] RandomHigh;
public float MorphSpeed;
private float faceSpeed = 1;
private float MaximumBlend = 50;
private float MinimumBlend;
private float blendtwo;
private float blendthree;
private bool plusyes;
private bool minusyes;
private float Operator;
public bool RandomBlinking;
private float BlinkingSpeed = 10;
private float blendOne;
private bool startblink;
private bool startblinkB;
private bool Activated;
[HideInInspector]
public int MorphNumber;
[HideInInspector]
public float MorphAmount;

public void Awake () {
// Every other method writes through this renderer, so MorpherModel must be assigned before Awake.
skinnedMeshRenderer = MorpherModel.GetComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;
Main();
}
public void EyeBlinking () {
startblink=true;
}
public void Update () {
if(Activated==true){
// While Activated, MorphAmount eases toward 100 and overrides values set by ChooseMorphAmount.
MorphAmount = Mathf.Lerp (MorphAmount , 100 , Time.deltaTime*MorphSpeed);
skinnedMeshRenderer.SetBlendShapeWeight (MorphNumber, MorphAmount);
}
if(RandomBlinking)
BlinkNow();

if(RandomFace)
FaceRandomNow();
}
/// <summary>
/// Shape 0 rises by 10 per frame until it reaches 100, then falls back. From 0 it writes 0, 10, …,
/// 90, and the value reaches 100, which flips direction. It then writes 100, 90, …, 10 and stops at
/// 0.
/// </summary>
public void BlinkNow () {
if(startblink){
skinnedMeshRenderer.SetBlendShapeWeight (0, blendOne);
blendOne = blendOne + BlinkingSpeed;
}
if(blendOne >= 100){
startblinkB=true;
startblink=false;
}
if(startblinkB){
skinnedMeshRenderer.SetBlendShapeWeight (0, blendOne);
blendOne = blendOne - BlinkingSpeed;
}
if(0 >= blendOne){
startblinkB=false;
startblink=false;
}
}

public void Ranme () {
		faceSpeed = Random.Range(1.0f, 2.0f);
		// Integer Range gives 30–39 for the maximum and 0–19 for the minimum.
		MaximumBlend = Random.Range(30, 40);
		MinimumBlend = Random.Range(0, 20);
		Operator = Random.Range(1.0f, 2.0f);
		// An Operator of exactly 1.5 matches neither test and keeps the previous direction. Before
		// the first call, both flags are false and no drift happens.
		if(1.5f < Operator){
		plusyes = true;
		minusyes = false;
		}
		if(Operator < 1.5f){
		plusyes = false;
		minusyes = true;
		}
}
/// <summary>
/// The current values are written before they are stepped, so each change shows a frame later.
/// </summary>
public void FaceRandomNow () {
foreach(int item in RandomLow)
 	{
	skinnedMeshRenderer.SetBlendShapeWeight (item, blendtwo);
 	}
 	foreach(int item in RandomHigh)
 	{
 	skinnedMeshRenderer.SetBlendShapeWeight (item, blendthree);
    }

		
		if(plusyes){
		blendtwo = blendtwo + faceSpeed;
		blendthree = blendthree + faceSpeed;
		}
		if(minusyes){
		blendtwo = blendtwo - faceSpeed;
		blendthree = blendthree - faceSpeed;
		}
		// blendtwo is clamped to [MinimumBlend, MaximumBlend]. blendthree is held between 1 and
		// 99, so it never rests at the ends.
		if(blendtwo >= MaximumBlend){
		blendtwo = MaximumBlend;
		}
		if(blendtwo <= MinimumBlend){
		blendtwo = MinimumBlend;
		}
		if(blendthree >= 100){
		blendthree = 99;
		}
		if(blendthree <= 0){
		blendthree = 1;
		}
}
public void FaceTalking (float TalkingNow) {
skinnedMeshRenderer.SetBlendShapeWeight (12, TalkingNow);
}
/// <summary>
/// Only indices 0–12 are zeroed, and the flags stop blinking and drift from rewriting them.
/// </summary>
public void ResetFace () {
RandomBlinking = false;
RandomFace = false;
skinnedMeshRenderer.SetBlendShapeWeight (0, 0);
skinnedMeshRenderer.SetBlendShapeWeight (1, 0);
skinnedMeshRenderer.SetBlendShapeWeight (2, 0);
skinnedMeshRenderer.SetBlendShapeWeight (3, 0);
skinnedMeshRenderer.SetBlendShapeWeight (4, 0);
skinnedMeshRenderer.SetBlendShapeWeight (5, 0);
skinnedMeshRenderer.SetBlendShapeWeight (6, 0);
skinnedMeshRenderer.SetBlendShapeWeight (7, 0);
skinnedMeshRenderer.SetBlendShapeWeight (8, 0);
skinnedMeshRenderer.SetBlendShapeWeight (9, 0);
skinnedMeshRenderer.SetBlendShapeWeight (10, 0);
skinnedMeshRenderer.SetBlendShapeWeight (11, 0);
skinnedMeshRenderer.SetBlendShapeWeight (12, 0);
}
public void MorphActivatedSmooth (bool aktif) {
Activated = aktif;
}
public void EnableRandomize () {
RandomBlinking = true;
RandomFace = true;
}
public void StatusBlink (bool status) {
RandomBlinking = status;
}
public void StatusRandomFace (bool status) {
RandomFace = status;
}
/// <summary>
/// The new index is applied at once with the current MorphAmount.
/// </summary>
public void ChooseMorphNumber (int MorphNumberA) {
MorphNumber = MorphNumberA;
skinnedMeshRenderer.SetBlendShapeWeight (MorphNumber, MorphAmount);
}
public void ChooseMorphAmount (float MorphAmountA) {
MorphAmount = MorphAmountA;
skinnedMeshRenderer.SetBlendShapeWeight (MorphNumber, MorphAmount);
}
public void RightEyeBlink () {
skinnedMeshRenderer.SetBlendShapeWeight (18, 100);
}
public void sadeyebrow () {
skinnedMeshRenderer.SetBlendShapeWeight (8, 100);
skinnedMeshRenderer.SetBlendShapeWeight (10, 100);
skinnedMeshRenderer.SetBlendShapeWeight (17, 100);
skinnedMeshRenderer.SetBlendShapeWeight (19, 100);
}
public void Main () {
// Both timers first fire 1 s after Awake.
InvokeRepeating("EyeBlinking", 1, 3);
InvokeRepeating("Ranme", 1, 5);
}
}
