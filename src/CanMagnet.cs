/*
 * A wreck that the helicopter's magnet (Aimant) can pick up: its object is on layer 11 and tagged
 * "Aimant". isInTrash is set once WreckEnd has taken it in the wrecking yard, and the magnet then
 * leaves it.
 */
using UnityEngine;

public class CanMagnet : MonoBehaviour {

	public bool isInTrash;
}
