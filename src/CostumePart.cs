/*
 * Shows a given sprite on this object's SpriteRenderer. Awake always fetches that renderer,
 * replacing any inspector assignment.
 */
using UnityEngine;

public class CostumePart : MonoBehaviour
{
	[SerializeField]
	SpriteRenderer mySpriteRenderer = null;

    void Awake()
	{
        mySpriteRenderer = GetComponent<SpriteRenderer>();
	}

	public void SetCostume(Sprite sprite)
	{
		mySpriteRenderer.sprite = sprite;
	}
}
