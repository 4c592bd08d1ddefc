/// <summary>
/// Kinds of opponent a match can be played against: computer, friend, online.
/// </summary>
public enum GamePlayMode { VersusAI, VersusFriend, Online }
