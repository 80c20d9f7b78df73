/*
 * Keeps one persistent instance across scene loads. The first copy to wake is stored and kept
 * alive. A later copy destroys its own GameObject and returns before it can register.
 */
using UnityEngine;

public class MyUnitySingleton : MonoBehaviour {
	private static MyUnitySingleton instance = null;
	
	public static MyUnitySingleton Instance { 
		get { return instance; } 
	}
	
	void Awake(){
		if(instance != null && instance != this) {
			Destroy(this.gameObject);	
			return;
		} else {
			instance = this;
		}
		DontDestroyOnLoad(this.gameObject);
	}
}
