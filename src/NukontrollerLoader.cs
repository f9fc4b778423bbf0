/*
 * Makes sure a controller object exists. It looks one up by name, instantiates the prefab from
 * Resources if none is found, and then destroys the loader's own GameObject.
 */
using UnityEngine;

public class NukontrollerLoader : MonoBehaviour {

	public string prefabName = "mp429 Nukontroller";
	public string prefabFolder = "Nukontroller/";
	
	void Awake(){
		GameObject container = GameObject.Find(prefabName);
		if(null == container){
			Utils.Log("No Nukontroller found, instanciating a new one.");
			container = Instantiate(Resources.Load(prefabFolder + prefabName)) as GameObject;
			// Renamed so that later lookups by prefabName find this instance.
			container.name = prefabName;
		}
		else{
			Utils.Log("Nukontroller found, instanciating a new one not needed.");
		}
		Utils.Log("Disposing Loader");
		Destroy(gameObject);
	} 
}
