/*
 * Maps item enums to sprites by position: each getter casts the enum to int and reads that array
 * slot, so each array must list its sprites in enum order and be at least as long as its enum.
 * Example: BlueTable is 2, so GetItemImage returns itemImages[2].
 */
using UnityEngine;

public class ResourcesController : MonoBehaviour
{
    public enum Tables
    {	   
        GreenTable, LightGreenTable, BlueTable, CyanTable,
        PurpleTable, LightPurpleTable, YellowTable, OrangeTable,
        RedTable, Billiards, Cubes, Music, Hearts, King,
    }
    public enum BallSets { StandardBallSet, TrainingBallSet, CustomBallSet1, CustomBallSet2 }
    public enum Cues
    {
        StandardCue,
        CustomCue1, CustomCue2, CustomCue3, CustomCue4, CustomCue5, CustomCue6, CustomCue7, CustomCue8,
        CustomCue9, CustomCue10, CustomCue11, CustomCue12, CustomCue13
    }
	/// <summary>
	/// Indexes costImages the same way, so Coins_1500 reads slot 2.
	/// </summary>
	public enum Cost
	{
		Coins_500, Coins_1000, Coins_1500, Coins_2000
	}
    public Sprite[] itemImages;
    public Sprite[] ballImages;
    public Sprite[] cueImages;
	public Sprite[] costImages;

    public Sprite GetItemImage(Tables item)
    {
        return itemImages[(int)item];
    }

    public Sprite GetBallImage(BallSets item)
    {
        return ballImages[(int)item];
    }

    public Sprite GetCueImage(Cues item)
    {
        return cueImages[(int)item];
    }

    public Sprite GetCostImage(Cost cost)
    {
        return costImages[(int)cost];
    }
}
