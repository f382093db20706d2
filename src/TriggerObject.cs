using UnityEngine;

/// <summary>
/// Sits on the GlowPoint object and holds the carried copies of the items, which GlowPoint hides
/// when the player reaches it.
/// </summary>
public class TriggerObject : MonoBehaviour {

    public GameObject HandBowl;

    public GameObject HandDFood;

    public GameObject HandBasket;

    public GameObject HandBook;
}
