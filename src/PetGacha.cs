using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The super royal pack's pet draw: one pet the player lacks.
/// </summary>
public class PetGacha : MonoBehaviour
{
    /// <summary>
    /// Grants a pet the player lacks and closes the draw, so the pack's reveal goes on.
    /// </summary>
    public void DrawPet()
    {
        List<EPet> lackingPets = new List<EPet>();
        for (int i = 1; i < 11; i++)
        {
            if (!PlayerInfo.Instance.IsHavePet((EPet)i))
            {
                lackingPets.Add((EPet)i);
            }
        }

        if (lackingPets.Count > 0)
        {
            EPet pet = lackingPets[Random.Range(0, lackingPets.Count)];
            PlayerInfo.Instance.GetPet(pet);
            Debug.Log("Pet: " + pet);
        }

        gameObject.SetActive(false);
    }
}
