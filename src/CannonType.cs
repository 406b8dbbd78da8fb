/// <summary>
/// Cast to int for ParameterMa.cannonType.
/// </summary>
public enum CannonType {
	Howitzer,
	Bombard,
	PAK,
	Mortar
}
