using UnityEngine;

/// <summary>
/// Class represents user's shoot
/// </summary>
public class Shoot
{
    #region Creators
    /// <summary>
    /// Initializes new instance of a Shoot
    /// </summary>
    /// <param name="direction"></param>
    /// <param name="power"></param>
    public Shoot(Vector3 direction, int power)
    {
        Directrion = direction;
        Power = power;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Force of shoot
    /// </summary>
    public int Power { get; set; }
    
    /// <summary>
    /// Direction of shoot
    /// </summary>
    public Vector3 Directrion { get; set; }
     
    #endregion

    #region Methods

    /// <summary>
    /// Get vector that represents shoot's force and direction
    /// </summary>
    /// <returns></returns>
    public Vector3 GetShootForce()
    {
        // The direction is normalized, so only Power sets the size: direction (3,0,4) with power
        // 10 gives (6,0,8).
        return Directrion.normalized * Power;
    }

    #endregion
}
