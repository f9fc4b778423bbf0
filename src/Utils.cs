/*
 * Static helpers for activating objects, toggling renderers and scripts, chance rolls, animation
 * waits, material swaps, GL lines, audio, timestamped logging and object swapping. Only the line
 * material is cached between calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Utils : MonoBehaviour
{
    //Object related helpers
    public static void EnableGameObject(GameObject go, bool state)
    {
        // Sets the active state of the object and all its descendants.
        go.SetActiveRecursively(state);
    }
	
	//Will find the game object with the given name, set its active state and return it
    public static GameObject EnableGameObject(string name, bool state)
    {
        // GameObject.Find only sees active objects, so this overload cannot reactivate an inactive
        // one and returns null instead.
        GameObject go = GameObject.Find (name);
        if(go)
        {
            EnableGameObject (go, state);
            return go;
        }
        else
        {
            return null;
        }
    }
	
	public static void EnableGameObject(Component component, bool state)
	{
		component.gameObject.SetActiveRecursively(state);
	}
    
    public static void setRenderersState(GameObject obj, bool val)
    {
        // Passing true includes inactive children, so their renderers are toggled too.
        Component[] comps = obj.GetComponentsInChildren(typeof(Component), true);
        if(comps != null)
        {
            foreach(Component c in comps)
            {
                if(null != c.renderer)
                    c.renderer.enabled = val;
            }
        }
    }
    
    
     public static void setScriptsEnabled(GameObject obj, bool val)
     {
        // Covers only the object itself, not its children.
        MonoBehaviour[] comps = (obj.GetComponents(typeof(MonoBehaviour)) as MonoBehaviour[]);
        if(comps != null)
        {
            foreach(MonoBehaviour c in comps)
            {
                c.enabled = val;
            }
        }
     }
    
    public static bool HasHappenedTimeNormalized(float oddsPerSecond)
    {
        // Scales a per-second rate by frame time; 0.5 at 0.02-second frames gives a 0.01 chance
        // per frame.
        return UnityEngine.Random.value < oddsPerSecond*Time.deltaTime; 
    }
    
    public static bool HasHappened(float odds)
    {
        // Odds of 0 never pass and odds above 1 always pass.
        return UnityEngine.Random.value < odds; 
    }
    
    public static IEnumerator playAnimation(GameObject obj, string animationName)
    {
        obj.animation.Play(animationName);
        // A caller can yield on this coroutine to wait until the clip's length has passed.
        yield return new WaitForSeconds(obj.animation[animationName].length);
    }
    
    
    
    internal static Material[] replaceMaterials(GameObject gameObject, Material newMaterial)
    {
        
        
        Renderer[] renderers = (Renderer[])gameObject.GetComponentsInChildren(typeof(Renderer), false);
        foreach(Renderer renderer in renderers)
        {
            // Renderer.materials returns a copy, so the edited array must be written back below.
            Material[] materials = renderer.materials;
            for(int i = 0; i < materials.Length; ++i)
            {
                materials[i] = newMaterial;
            }
            renderer.materials = materials;
        }
        return new Material[0];
    }
    
    public static void DrawLine(Vector3 a, Vector3 b, Color c)
    {
        // Takes effect only between GL.Begin and GL.End; in GL.LINES mode each call adds one
        // colored segment.
        GL.Color(c);
        GL.Vertex(a);
        GL.Vertex(b);
    }
    
    static Material lineMaterial = null;
    public static Material CreateLineMaterial()
    {
        // Built once and cached; Unity's null check also rebuilds it if it was destroyed.
        if (!lineMaterial)
        {
            lineMaterial = new Material("Shader \"Lines/Colored Blended\" {" +
                "SubShader { Pass { " +
                "\tBindChannels { Bind \"Color\",color } " +
                "\tBlend SrcAlpha OneMinusSrcAlpha " +
                "\tZWrite Off Cull Off Fog { Mode Off } " +
                "} } }");
            // Keeps the material out of the hierarchy, unsaved and alive across scene loads.
            lineMaterial.hideFlags = HideFlags.HideAndDontSave;
            lineMaterial.shader.hideFlags = HideFlags.HideAndDontSave;
        }
        return lineMaterial;
    }


    public static AudioSource PlayAudioClip(AudioClip clip, GameObject gameObject, float volume)
    {
        // Plays on the object's existing AudioSource; a null clip returns it without playing.
        AudioSource source = gameObject.GetComponent(typeof(AudioSource)) as AudioSource;
                
        if(null == clip)
        {
            return source;
        }
        
        
        source.PlayOneShot(clip, volume);
        return source;
    }
    
    
    public static AudioSource PlayAudioClip(AudioClip clip, Vector3 position, float volume)
    {
        // A temporary object at the given position carries its own source.
        GameObject throwAway = new GameObject("One shot audio");
        
        throwAway.transform.position = position;
        AudioSource source = throwAway.AddComponent(typeof(AudioSource)) as AudioSource; 
        source.clip = clip;
        source.volume = volume;
        source.Play();
        // Destroyed once the clip's length has elapsed, so playback finishes first.
        Destroy(throwAway, clip.length);
        return source;
    }
    
    public static void Log(object message)
    {
        // Prefixes game time in seconds, e.g. "[12.5] message".
        Debug.Log("[" + Time.time + "] " + message);
    }
    
    public static void SwapGameObjects(GameObject from, GameObject to)
    {
        // Zero offsets give to the exact position and rotation of from.
        SwapGameObjects(from, to, Vector3.zero, Vector3.zero);
    }
    
    public static void SwitchCamera(Camera from, Camera to)
    {
        // Only active flags change; no transform is copied.
        from.active = false;
        to.active = true;
    }
    
	
    
    public static void SwapGameObjects(GameObject from, GameObject to, Vector3 posOffset, Vector3 rotation)
    {     
        // Enables to before disabling from, then copies the transform; rotation adds Euler angles,
        // so yaw 90 plus (0,180,0) gives 270.
        EnableGameObject(to, true);
        EnableGameObject(from, false);
        
        to.transform.position = from.transform.position + posOffset;
        to.transform.eulerAngles = from.transform.eulerAngles + rotation;
    }
	
	
}
