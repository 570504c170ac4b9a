using UnityEngine;


public class SkyboxRotation : MonoBehaviour {

    private float StartingRotation;
    public float RotationSpeed = 1.0f;

    // Use this for initialization
    void Start () {

        StartingRotation = RenderSettings.skybox.GetFloat("_Rotation");


    }
	
	// Update is called once per frame
	void Update () {
        //Rotate the skybox
        StartingRotation += RotationSpeed * Time.deltaTime;
        // Writes to the shared skybox material, so every camera rendering it sees the rotation.
        RenderSettings.skybox.SetFloat("_Rotation", StartingRotation);



    }
}
