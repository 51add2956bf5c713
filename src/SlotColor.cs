using UnityEngine;

/// <summary>
/// The colours of a costume slot and of the buy popup showing it.
/// </summary>
[System.Serializable]
public class SlotColor
{
    public Color outlineColor;
    public Color insideHaveColor;
    public Color insideHaveNotColor;
}
