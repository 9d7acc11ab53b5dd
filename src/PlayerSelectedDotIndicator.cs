using UnityEngine;

/// <summary>
/// Shows one dot per player with the current one lit; with a single player all dots are hidden.
/// </summary>
public class PlayerSelectedDotIndicator : MonoBehaviour
{

    public SmallOnOffDot[] dots;
    public int currentPlayer = 0;
    public int amountOfPlayers = 1;


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        for (int i = 0; i < dots.Length; i++)
        {
            // Dots past the player count are hidden, and so are all of them when there is only one
            // player.
            dots[i].bothOff = ((i >= amountOfPlayers)||(amountOfPlayers==1));
            dots[i].onDot = (i == currentPlayer);
        }
    }
}
