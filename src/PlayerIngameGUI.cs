/*
 * Writes a player's name, rounded total and, when the detailed fields are present, per-round
 * scores and distances into sprite texts.
 */
using UnityEngine;

public class PlayerIngameGUI : MonoBehaviour
{
    public SpriteText playerName;
    public SpriteText score1;
    public SpriteText score2;
    public SpriteText meter1;
    public SpriteText meter2;
    public SpriteText total;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Values use one decimal, so 12.34 becomes "12.3p". Only score1 is checked for null, so
    /// layouts without it show just name and total.
    /// </summary>
    public void publishScores(Player p)
    {
        playerName.Text = p.name;
        total.Text = string.Format("{0:0.0}",p.getTotalScore()) + "p";
        
        if (score1 != null)
        {
            score1.Text = string.Format("{0:0.0}", p.score1) + "p";
            score2.Text = string.Format("{0:0.0}", p.score2) + "p";
            
            meter1.Text = string.Format("{0:0.0}", p.meters1) + "m";
            meter2.Text = string.Format("{0:0.0}", p.meters2) + "m";
        }
    }
    
    
    
    /// <summary>
    /// Prefixes the name with the position, so pos 3 gives "3. name".
    /// </summary>
    public void publishScores(Player p, int pos)
    {
        playerName.Text = string.Empty + pos + ". " + p.name;
        total.Text = string.Format("{0:0.0}",p.getTotalScore()) + "p";
        
        if (score1 != null)
        {
            score1.Text = string.Format("{0:0.0}", p.score1) + "p";
            score2.Text = string.Format("{0:0.0}", p.score2) + "p";
            
            meter1.Text = string.Format("{0:0.0}", p.meters1) + "m";
            meter2.Text = string.Format("{0:0.0}", p.meters2) + "m";
        }
    }
}
