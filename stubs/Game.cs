// Stand-in for the game's own classes that the plugin and its Button read.
using UnityEngine;

public class PlayerBody : MonoBehaviour
{
    public static PlayerBody localPlayer;
    public PlayerMovement movement = new PlayerMovement();
    // The open menu page, or null while the menu is closed.
    public HologramButtonScript.Menu? openMenu;
    // Both move with the player.
    public Transform menuTransform = new Transform();
    public Transform fingertip = new Transform();

    public PlayerBody()
    {
        menuTransform.parent = transform;
        fingertip.parent = transform;
    }
}

public class PlayerMovement
{
    public Vector3 currentMovement;
}

public class HologramButtonScript : MonoBehaviour
{
    public enum Menu { Movement, Settings }
}
