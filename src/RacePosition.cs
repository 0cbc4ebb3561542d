/*
 * Holds a list of computer cars, which the constructor always starts empty.
 */
using UnityEngine;
using System.Collections.Generic;


public class RacePosition{
	public List<AICarController> listAiCar;

	public RacePosition(){
		listAiCar= new List<AICarController>();
		listAiCar.Clear();
	}

}
