/*
 * At Start, copies Application.persistentDataPath into the public PPath field, where it can be
 * read or viewed.
 */
using UnityEngine;

public class PersistanceStoragePath : MonoBehaviour {

	public string PPath;
	void Start () {
		PPath = Application.persistentDataPath;
	}

	void Update () {
	
	}
}
