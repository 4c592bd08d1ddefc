/// <summary>
/// Before the break, open (no groups yet), or closed (each player has a group).
/// </summary>
public enum TableState { BeforeBreakingShoot, OpenTable, ClosedTable }
