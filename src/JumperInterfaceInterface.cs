/*
 * Shared static state for the jump and its on-screen display: public static flags and values are
 * written from outside and read back through accessor methods of the same names. sendResult
 * records a finished jump. It derives five style marks from one raw mark, computes the score and
 * raises the ready and big-super flags. Rotation input is reported as off whenever easy mode is
 * on, and Wind passes through to WindMaker.
 */
using System;
using System.Collections;
using UnityEngine;


/** Representerer grensesnittet mot jumperinterface-lag
 */
public class JumperInterfaceInterface
{
    public static bool easyMode;
    public static bool isReadyToStart;
    public static bool isReadyToJump;
    public static bool isReadyToLand;
    public static bool isAcceptingRotationInput;
    public static bool showJumpSpeed;
    public static bool showSatsComment;
    public static bool showSmallSuper;
    public static bool showBigSuper;
    /// <summary>
    /// The only field with an explicit default; every other flag starts false and every number
    /// starts at 0.
    /// </summary>
    public static bool soundIsOn = true;
    public static string satsComment = string.Empty;
    public static float jumpSpeed;
    public static bool jumpLengthStyleAndScoreIsReady;
    public static float jumpLength;
    public static float style1;
    public static float style2;
    public static float style3;
    public static float style4;
    public static float style5;
    public static bool fall;
    public static float score;
    public static int country;
    public static bool pleaseReset;

    public static bool IsAcceptingRotationInput()
    {
        // Easy mode overrides the flag, so rotation input is refused even when
        // isAcceptingRotationInput is true.
        if (EasyMode())
            return false;
        
        return isAcceptingRotationInput;
    }

    public static bool PleaseReset()
    {
        return pleaseReset;
    }
    
	public static bool SoundIsOn()
	{
        return soundIsOn;
	}
	
	public static int Country()
	{
        return country;
	}

    public static bool IsReadyToLand()
    {
        return isReadyToLand;
    }

    public static bool ShowSmallSuper()
    {
        return showSmallSuper;
    }

    public static bool ShowBigSuper()
    {
        return showBigSuper;
    }

    public static bool IsReadyToJump()
    {
        return isReadyToJump;
    }

    public static bool IsReadyToStart()
    {
        return isReadyToStart;
    }

    public static float Wind()
    {
        return WindMaker.Wind();
    }

    public static bool EasyMode()
    {
        return easyMode;
    }

    public static bool ShowJumpSpeed()
    {
        return showJumpSpeed;
    }

    public static float JumpSpeed()
    {
        return jumpSpeed;
    }

    public static bool ShowSatsComment()
    {
        return showSatsComment;
    }

    public static string SatsComment()
    {
        return satsComment;
    }

    public static bool JumpLengthStyleAndScoreIsReady()
    {
        return jumpLengthStyleAndScoreIsReady;
    }

    public static float JumpLength()
    {
        return jumpLength;
    }
    
    public static float Style1()
    {
        return style1;
    }

    public static float Style2()
    {
        return style2;
    }

    public static float Style3()
    {
        return style3;
    }

    public static float Style4()
    {
        return style4;
    }

    public static float Style5()
    {
        return style5;
    }

    public static bool Fall()
    {
        return fall;
    }

    public static float Score()
    {
        return score;
    }

    public static void sendResult(float jLength, float stil, bool f)
    {
        jumpLength = jLength;
        // Each call draws its own random offset, so the five marks can differ by up to one point
        // even though they share one input.
        style1 = menneskeligStilkorrigering(stil);
        style2 = menneskeligStilkorrigering(stil);
        style3 = menneskeligStilkorrigering(stil);
        style4 = menneskeligStilkorrigering(stil);
        style5 = menneskeligStilkorrigering(stil);
        ArrayList a = new ArrayList();
        a.Add(style1);
        a.Add(style2);
        a.Add(style3);
        a.Add(style4);
        a.Add(style5);
        // After an ascending sort, indices 1 to 3 hold the middle three marks, which drops the
        // lowest and the highest.
        a.Sort();
        // Example: length 200 with middle marks 18, 18.5 and 19 gives 120 + 5 × 1.2 + 55.5 =
        // 181.5. Multiplying by 10, rounding and dividing by 10 keeps one decimal. A length of 195
        // adds nothing to the base of 120, and each unit shorter subtracts 1.2.
        score = Mathf.Round(10f * (120f + ((jumpLength - 195f) * 1.2f) + (float)a[1] + (float)a[2] + (float)a[3])) / 10f;
        fall = f;
        // Raised only after every value is stored, so code that checks this flag before reading
        // finds the length, marks, score and fall already set.
        jumpLengthStyleAndScoreIsReady = true;
        showBigSuper = true;
    }

    // Øke eller senke på styleverdien, for å ha kun heltall og halvtrinn.
    public static float menneskeligStilkorrigering(float stil)
    {
        float korr = 0f;
        // With int arguments the upper bound is excluded, so 0, 1 and 2 are equally likely.
        switch (UnityEngine.Random.Range(0, 3))
        {
            case 0:
                korr = -0.5f;
                break;
            case 1:
                korr = 0f;
                break;
            case 2:
                korr = 0.5f;
                break;
        }
        // Only the upward step can trip this: 19.8 + 0.5 = 20.3, so 19.8 is returned unchanged.
        if (stil + korr > 20f) // Ikke for å vise torre-hopp-verdier >20.0
            korr = 0f;
        return stil + korr;
    }
}
