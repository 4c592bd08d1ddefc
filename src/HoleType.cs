/// <summary>
/// Which pocket a ball dropped into.
/// </summary>
public enum HoleType { Corner, Side }
