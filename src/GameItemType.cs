/// <summary>
/// Which kind of pickup an item is: a heart or a weapon.
/// </summary>
public enum GameItemType
{
	Heart,
	Weapon
}
