using UnityEngine;
using Xunit;

public class SmokeTest : SceneTest
{
	[Fact]
	public void Builds()
	{
		var q = Add<QualitySettings>("Quality");
		q.QualityValue = 3;
		Engine.RunFrames(1);
		q.OnMouseUp();
		Assert.Equal(3, UnityEngine.QualitySettings.GetQualityLevel());
	}
}
