using UnityEngine;

/// <summary>
/// Which weapon the turret fires: the gatling or the grenade (anti-aircraft) launcher.
/// </summary>
public class WeaponsController : MonoBehaviour {

	public bool atGatling = true;
	public bool atGrenade;
}
