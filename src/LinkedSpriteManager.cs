using UnityEngine;

public class LinkedSpriteManager : SpriteManager
{
	private Transform t;
	private Vector3 pos;
	private Sprite s;

	void Start(){
	}
	
	/// <summary>
	/// Billboard corners are rebuilt on the CPU every frame. Each offset is turned by the main
	/// camera's rotation so the quad faces the camera.
	/// </summary>
	void TransformSprites() {
		
		// transform all the untransformed sprites, these include things like blocks
		for (int i = 0; i < activeBlocks.Count; i++) {
			((Sprite)activeBlocks[i]).Transform();
		}
		
		if (activeBillboards.Count > 0) {
			// transform all the billboards. need to do this on the cpu
			t = Camera.main.transform;
			for (int i = 0; i < activeBillboards.Count; i++) {
				s = (Sprite)activeBillboards[i];
				
				pos = s.clientTransform.position;
				
				vertices[s.mv1] = pos + t.TransformDirection(s.v1);
				vertices[s.mv2] = pos + t.TransformDirection(s.v2);
				vertices[s.mv3] = pos + t.TransformDirection(s.v3);
				vertices[s.mv4] = pos + t.TransformDirection(s.v4);
			}
		}
		
	}
	
	void LateUpdate() {
		
		// 3.5.0 bug?  assigning the vertices here will get cleared when Render runs?  so, for now, we'll manually
		// transform the sprites.  eesh.
		TransformSprites();
		
		// The vertices are pushed every frame because TransformSprites rewrites them every frame.
		mesh.vertices = vertices;
		
		if (playingAnimations.Count > 0) {
			animTimeElapsed = Time.deltaTime;
			
			// The index only advances when a sprite is kept. Removing a finished animation shifts
			// the next one into slot i.
			for (i = 0; i < playingAnimations.Count;) {
				tempSprite = (Sprite)playingAnimations[i];
				if (tempSprite.StepAnim(animTimeElapsed) == false) {
					playingAnimations.Remove(tempSprite);
				} else {
					i++;
				}
			}
			uvsChanged = true;
		}
		
		// When the vertex count changes, UVs, colors and triangles must all be reassigned together
		// so they match the new vertex array. This also clears the separate UV and color flags.
		if (vertCountChanged) {
			mesh.uv = UVs;
			mesh.colors = colors;
			mesh.triangles = triIndices;
			
			vertCountChanged = false;
			uvsChanged = false;
			colorsChanged = false;
		} else {
			if (uvsChanged) {
				mesh.uv = UVs;
				uvsChanged = false;
			}
			if (colorsChanged) {
				colorsChanged = false;
				mesh.colors = colors;
			}
			if (updateBounds || autoUpdateBounds) {
				mesh.RecalculateBounds();
				updateBounds = false;
			}
		}
		
	}
}
