// The look-mode scan of AvatarCamera.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ScanTests
{
	[Fact]
	public void SpaceInLookModeScansTheColliderAtTheScreenCentre()
	{
		World.Reset();
		List<string> heard = World.Listen("SplorbItemScanned");
		List<string> written = World.Written();
		Host.Load(() =>
		{
			GameObject camera = World.Object("Main Camera");
			camera.AddComponent<Camera>();
			camera.AddComponent<AvatarCamera>();
			World.Object("Player");
			GameObject flag = World.Object("pulleyFlag");
			// The flag stands at (0, 1, 10) with a box collider, so a ray from the screen centre
			// can strike it.
			flag.transform.position = new Vector3(0, 1, 10);
			flag.AddComponent<BoxCollider>();
		});
		Host.Step();
		// Look mode is turned on first; Jump held for one step then scans the flag, which must
		// raise one message naming it and write 2,7.
		Messenger.Invoke("MainGuiLookClicked");
		Host.Button("Jump", true);
		Host.Step();

		Assert.Equal(new[] { "SplorbItemScanned pulleyFlag" }, heard);
		Assert.Equal(new[] { "2,7" }, written);
	}
}
