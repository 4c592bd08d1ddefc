using UnityEngine;

/// <summary>
/// Shows the table, ball set and cue the player has chosen.
/// </summary>
public class CustomizeController : MonoBehaviour
{
    public SpriteRenderer Table;
    public SpriteRenderer BallSet;
    public SpriteRenderer Cue;

    public void ReloadTable()
    {
        Table.sprite = Game.PlayerInformation.playerTable;
    }

    public void ReloadBallSet()
    {
        BallSet.sprite = Game.PlayerInformation.playerBallSet;
    }

    public void ReloadCue()
    {
        Cue.sprite = Game.PlayerInformation.playerCue;
    }
}
