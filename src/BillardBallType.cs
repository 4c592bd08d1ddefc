/// <summary>
/// Kinds of ball: the white cue ball, the black eight, and the two groups (solids are Full, stripes
/// Half). Undefined stands for no ball yet, and for a player with no group.
/// </summary>
public enum BillardBallType { Undefined, White, Black, Half, Full }
