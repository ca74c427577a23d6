/*
 * Defines an editor-created asset with a power pool card's image file name, name and description
 * text.
 */
using UnityEngine;
[CreateAssetMenu(fileName = "PowerPool", menuName = "ScriptableObjects/PowerPool", order = 2)]
public class PowerPoolData : ScriptableObject
{
    public string CardImage;
    public string CardName;
    public string Description;
}
