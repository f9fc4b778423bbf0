using System.Collections.ObjectModel;
using UnityEngine;

public class RemovePulleyGlows : AbstractGlowRemover
{
	/// <summary>
	/// Awake called once for script initialization.
	/// </summary>
	private void Awake()
	{
		// PlayerData is initialized before the glow pass because the achievement list is read from
		// it.
		PlayerData.Initialize();
		
		RemoveScannedObjectGlows();
	}

	/// <summary>
	/// Removes the glows by disabling the Glow Particle Emitter.
	/// </summary>
	protected override void RemoveScannedObjectGlows()
	{
		GameObject lGlowingObject;
		
		ReadOnlyCollection<AchievementResponse> list = PlayerData.GetAchievementList();
		
		foreach (AchievementResponse achievement in list)
		{
			// Only achievements of quest 4 affect this scene; achievement 1 of that quest turns
			// off the big top glow.
			if (achievement.QuestId == 4)
			{
				switch (achievement.Id)
				{
					case 1:
						lGlowingObject = GameObject.Find("/bigTop/Glow");
						DisableGlow(lGlowingObject);
						break;
				}
			}
		}
	}

	/// <summary>
	/// Disables the Glow Particle Emitter Component of the passed in Game Object.
	/// </summary>
	/// <param name="pGlowingObject">p glowing object.</param>
	private void DisableGlow(GameObject pGlowingObject)
	{
		// Throws if the object was not found, so the scene must contain /bigTop/Glow with a
		// particle emitter.
		pGlowingObject.particleEmitter.emit = false;
	}
}
