/*
 * Every frame, in edit mode too, sets TagName on ParentObj and each of its descendants. The tag
 * must already be defined.
 */
using UnityEngine;

[ExecuteInEditMode]
public class TagAllChildren : MonoBehaviour
{
    public Transform ParentObj = null;
    public string TagName;
    void Update()
    {
        Component[] backupComs;

        if (ParentObj == null)
            return;

        // The results include ParentObj itself.
        backupComs = ParentObj.GetComponentsInChildren(typeof(Transform));

        foreach(Transform ChildObj in backupComs)
        {
            ChildObj.tag = TagName;
        }
    }
}
