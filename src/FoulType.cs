/// <summary>
/// Kinds of shot result: NoFoul for a clean shot, three named fouls.
/// </summary>
public enum FoulType { NoFoul, WhiteBallDocked, WhiteBallHitNothing, WhiteBallHitOpponentBallType }
