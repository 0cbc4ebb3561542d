// Stand-in for the RCC car-physics package's customization helpers: colours a car's wheel smoke and loads its tyre models from Resources.
using UnityEngine;

public static class RCC_Customization {

	// Colours the car's wheel smoke. The stand-in car has one set of wheel smoke (index 0), on all its wheels.
	public static void SetSmokeColor (RCC_CarControllerV3 car, int indexOfSmoke, Color color) {
		if (car == null || indexOfSmoke != 0)
			return;
		foreach (ParticleSystem smoke in car.wheelSmokes) {
			if (smoke == null)
				continue;
			ParticleSystem.MainModule main = smoke.main;
			main.startColor = color;
		}
	}

	// Puts tyre model "tire/Tire<wheelIndex>" (a Resources prefab) on each of the car's wheel models,
	// in place of the one it had; tyres on the right side are mirrored.
	public static void ChangeWheelsFromRes (RCC_CarControllerV3 car, int wheelIndex) {
		if (car == null)
			return;
		Object tire = Resources.Load ("tire/Tire" + wheelIndex);
		if (tire == null)
			return;
		foreach (Transform wheel in car.wheelModels) {
			if (wheel == null)
				continue;
			for (int i = 0; i < wheel.childCount; i++)
				Object.Destroy (wheel.GetChild (i).gameObject);
			GameObject newTire = (GameObject)Object.Instantiate (tire, wheel);
			if (wheel.localPosition.x > 0)
				newTire.transform.localScale = new Vector3 (-newTire.transform.localScale.x, newTire.transform.localScale.y, newTire.transform.localScale.z);
		}
	}
}
