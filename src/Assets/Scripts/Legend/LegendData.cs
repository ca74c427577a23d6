/*
 * Defines an editor-created asset holding one legend card's name, series number, combat stats,
 * portrait file name and border colour, which card views copy into their labels.
 */
using UnityEngine;
[CreateAssetMenu(fileName = "Legend", menuName = "ScriptableObjects/Legends", order = 1)]
public class LegendData : ScriptableObject
{
    public string CharacterImage;
    public Color32 CardColor;
    public string CardName;
    public int SeriesNo;
    public int Atk;
    public int Rtk;
    public int Magic;
    public int PDef;
    public int MDef;
    public float Speed;
    public int Health;
    public int Stamina;
    public bool isDead;
}
