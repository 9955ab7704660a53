/// <summary>
/// The weapon a car carries, set when it takes a weapon pickup.
/// </summary>
public enum WeaponType
{
	MachineGun,
	Missile
}
