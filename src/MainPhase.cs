/// <summary>
/// Compared with SysJWD.MainPhase, which starts at 0 before the shot; EndHole reads 8 as a hole
/// cleared and 9 as game over.
/// </summary>
public enum MainPhase {
	Shooted = 1
}
