// Plain replacement of the third-party SpriteManager script and its Sprite, written from what
// src/LinkedSpriteManager.cs uses: the sprite lists and the mesh arrays it fills.
using System.Collections;
using UnityEngine;

public class Sprite
{
	public Transform clientTransform;
	public int mv1, mv2, mv3, mv4;
	public Vector3 v1, v2, v3, v4;
	public SpriteManager manager;

	// A block sprite's corners follow its client's transform.
	public void Transform()
	{
		manager.vertices[mv1] = clientTransform.TransformPoint(v1);
		manager.vertices[mv2] = clientTransform.TransformPoint(v2);
		manager.vertices[mv3] = clientTransform.TransformPoint(v3);
		manager.vertices[mv4] = clientTransform.TransformPoint(v4);
	}

	// No animation frames are held, so an animation ends at once.
	public bool StepAnim(float pTime)
	{
		return false;
	}
}

public class SpriteManager : MonoBehaviour
{
	public bool autoUpdateBounds = false;

	protected ArrayList activeBlocks = new ArrayList();
	protected ArrayList activeBillboards = new ArrayList();
	protected ArrayList playingAnimations = new ArrayList();

	public Vector3[] vertices = new Vector3[0];
	protected Vector2[] UVs = new Vector2[0];
	protected Color[] colors = new Color[0];
	protected int[] triIndices = new int[0];
	protected Mesh mesh = new Mesh();

	protected bool vertCountChanged, uvsChanged, colorsChanged, updateBounds;
	protected float animTimeElapsed;
	protected int i;
	protected Sprite tempSprite;
}
