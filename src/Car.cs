/*
 * Keeps a car's destroyed flag, its collected hearts and its current weapon.
 */
using UnityEngine;

public class Car : MonoBehaviour
{
	public bool beDestroy;

	public int heart;

	public WeaponType weaponType;

	public void GetHeart ()
	{
		heart++;
	}

	public void GetWeapon (WeaponType _weaponType)
	{
		weaponType = _weaponType;
	}
}
