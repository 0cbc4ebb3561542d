/*
 * Shows the selected car in the showroom. Start spawns the prefab chosen by Config.CAR as a child
 * of this object, then places two smoke systems behind wheels 2 and 3 and applies Config's smoke
 * colour, tyre and saved paint. Update then spins those two wheels for as long as ActiveSmokeColor
 * keeps the rotation speed non-zero.
 */
using UnityEngine;
using System.IO;

public class CarMenu : MonoBehaviour
{
    public float speedRotateTire;

    CarInfo carInfo;

	public ParticleSystem[] SmokeParticles;
    // Use this for initialization
    void Start()
    {
        GameObject car = Instantiate(Resources.Load("carModel/Car" + Config.CAR), transform.position, transform.rotation) as GameObject;
        car.transform.parent = transform;
        car.transform.localScale = transform.localScale;
        car.name = "Player";

        carInfo = car.GetComponent<CarInfo>();
		
		
		// The offset is in world space, so it points backwards only while the car faces world
		// forward. The wheels array needs at least four entries.
		SmokeParticles[0].transform.position = carInfo.wheels[2].position+(Vector3.back*0.2f);
        SmokeParticles[1].transform.position = carInfo.wheels[3].position+(Vector3.back*0.2f);
		
		ChangeSmokeColor (Config.COLORSMOKE);
        ChangeTire(Config.TIRE);
        SetMainTexture();
		ActiveSmokeColor(true);
		
	}

    // Update is called once per frame
    void Update()
    {
        carInfo.wheels[2].Rotate(speedRotateTire*Time.deltaTime, 0f,0f);
        carInfo.wheels[3].Rotate(speedRotateTire * Time.deltaTime, 0f, 0f);
    }
	
    public void ActiveSmokeColor(bool yes)
    {
        // Turns the wheel spin and the smoke emission on or off together.
        if (yes) speedRotateTire = 800f;
        else speedRotateTire = 0f;

        for (int i = 0; i < SmokeParticles.Length; i++)
            SmokeParticles[i].EnableEmission(yes);
    }


    public void ChangeSmokeColor(Color smokecolor)
    {
        for (int i = 0; i < SmokeParticles.Length; i++)
        {
            var main = SmokeParticles[i].main;
            // Each system's start colour is built from the chosen colour and a version of it
            // darkened by 0.35.
            main.startColor = Utils.RandomFrom2Color(smokecolor, Utils.DarkFromColor(smokecolor, 0.35f));
        }
    }


    public void ChangeTire(int tire)
    {
        foreach (var w in carInfo.wheels)
        {
            // Only the first child is destroyed, so each wheel holds one tyre as long as it starts
            // with one or none.
            if (w.childCount > 0)
                Destroy(w.GetChild(0).gameObject);
            GameObject newtire = Instantiate(Resources.Load("tire/Tire" + tire), w) as GameObject;
            // Tyres on the positive-x side are mirrored by negating their x scale.
            if (w.localPosition.x > 0)
                newtire.transform.localScale = new Vector3(newtire.transform.localScale.x * -1f, newtire.transform.localScale.y, newtire.transform.localScale.z) ;
        }
    }

    public void SetMainTexture()
    {
        // Paint is read from a JPEG named after the car ID under persistentDataPath. LoadImage
        // resizes the 1024 texture to the image's own size. The cube map below is set whether or
        // not that file exists.
        string newpath = Application.persistentDataPath + "/" + carInfo.ID + ".jpg";
        if (File.Exists(newpath))
        { 
            byte[] b = File.ReadAllBytes(newpath);
            Texture2D t = new Texture2D(1024, 1024, TextureFormat.RGB24, false);
            t.LoadImage(b);
            t.Compress(false);
            t.Apply();
            carInfo.BodyRenderer.materials[carInfo.matIndex].mainTexture = t;
            if (Config.DEBUG) Debug.Log("Load texture from Disk");
        }
		carInfo.BodyRenderer.materials[carInfo.matIndex].SetTexture("_Cube", (Texture)Resources.Load("renderer/cuberenderer" + Config.RENDERER));
    }





}
