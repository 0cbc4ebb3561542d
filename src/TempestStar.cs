using UnityEngine;

public class TempestStar : MonoBehaviour
{
    TempestMain myWaterLand;

	void Start ()
    {
        myWaterLand = (TempestMain)transform.parent.GetComponent(typeof(TempestMain));
	}

    void OnTriggerEnter(Collider check)
    {

        if (check.gameObject.layer == 8)
        {
            gameObject.SetActive(false);
            myWaterLand.getStar();
        }
    }
}
