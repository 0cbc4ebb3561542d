// Stand-in for the scene and prefab files: the car and tire prefabs (carModel/CarN, tire/TireN).
using UnityEngine;

public static partial class Layouts {

	// The garage's cars, Car1..Car10: acceleration, speed and handling bars, price in coins, waiting days (0: none).
	static readonly int[,] CarTable = {
		{ 35, 40, 55, 0, 0 }, { 45, 50, 50, 8000, 0 }, { 50, 55, 60, 15000, 0 }, { 55, 60, 55, 0, 3 },
		{ 60, 65, 65, 30000, 0 }, { 65, 70, 60, 45000, 0 }, { 70, 75, 70, 0, 7 }, { 75, 80, 75, 80000, 0 },
		{ 85, 85, 80, 120000, 0 }, { 95, 95, 90, 200000, 0 },
	};
	// The tires, Tire0..Tire5, and their prices in coins (the garage's tire list).
	static readonly int[] TirePrices = { 0, 1000, 2000, 3000, 5000, 8000 };

	static void RegisterCars()
	{
		for (int i = 0; i < CarTable.GetLength(0); i++) {
			int car = i;
			Resources.Register("carModel/Car" + (i + 1), () => BuildCar(car));
		}
		for (int i = 0; i < TirePrices.Length; i++) {
			string name = "Tire" + i;
			Resources.Register("tire/" + name, () => { GameObject go = Obj(name); go.AddComponent<MeshRenderer>(); return go; });
		}
	}

	// A showroom car: CarInfo on the root, the body (paint material at matIndex 1, a mesh collider to paint on), four wheels FL FR RL RR.
	static GameObject BuildCar(int i)
	{
		GameObject car = Obj("Car" + (i + 1));
		CarInfo info = car.AddComponent<CarInfo>();
		info.ID = "car" + (i + 1);
		info.Acc100 = CarTable[i, 0];
		info.Speed100 = CarTable[i, 1];
		info.Hand100 = CarTable[i, 2];
		info.StarToUnlock = CarTable[i, 3];
		info.TimeToUnlock = CarTable[i, 4] > 0;
		if (info.TimeToUnlock)
			info.TimeToUnlockDay = CarTable[i, 4];
		Shader shader = Shader.Find("Standard");
		info.MainTexture = new Material(shader) { name = info.ID + "-paint", mainTexture = Resources.Load<Texture2D>("car/" + info.ID) };
		GameObject body = Obj("Body", car, new Vector3(0, 0.6f, 0));
		body.transform.localScale = new Vector3(1.8f, 1f, 4.2f);
		info.BodyRenderer = body.AddComponent<MeshRenderer>();
		info.BodyRenderer.sharedMaterials = new Material[] { new Material(shader) { name = "details" }, new Material(info.MainTexture) };
		info.matIndex = 1;
		body.AddComponent<MeshCollider>().sharedMesh = new Mesh();
		string[] wheels = { "WheelFL", "WheelFR", "WheelRL", "WheelRR" };
		info.wheels = new Transform[4];
		for (int w = 0; w < 4; w++)
			info.wheels[w] = Obj(wheels[w], car, new Vector3(w % 2 == 0 ? -0.8f : 0.8f, 0.35f, w < 2 ? 1.3f : -1.3f)).transform;
		return car;
	}
}
