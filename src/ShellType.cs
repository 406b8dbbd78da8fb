/// <summary>
/// Cast to int for ParameterMa.shellType, which starts at the normal shell.
/// </summary>
public enum ShellType {
	Normal,
	AP,
	Gum,
	Roket
}
