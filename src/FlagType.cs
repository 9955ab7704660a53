/// <summary>
/// The kinds of marker a Flag is given; Item is the only one.
/// </summary>
public enum FlagType
{
	Item
}
