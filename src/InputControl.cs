/*
 * Static polling helpers that turn Unity mouse, touch and keyboard state into game actions for the
 * current frame. Start, jump and reset accept a left-click or a Space press. Landing also accepts
 * a new touch in the middle band of the screen, and in easy mode it uses the start check instead.
 * Left and right steer while the button is held at a screen edge or an arrow key is held.
 */
using Executors;
using UnityEngine;

// Exposes static methods that report the player's current input states.

public class InputControl : MonoBehaviour
{
	static int jumpFingerId;

    /// <summary>
    /// The ...Down calls are true only on the frame a press begins, so holding the button or key
    /// does not repeat the action.
    /// </summary>
    public static bool StartInput()
    {
        if (Input.GetMouseButtonDown(0))
        {
            return true;
        }
        if (Input.GetKeyDown(KeyCode.Space))
        {
            return true;
        }
        return false;
    }
	
	public static bool JumpInput()
	{
        return StartInput();
	}

    public static bool LandInput()
    {
        // Easy mode drops the middle-band rule, so any click or Space press lands.
        if (JumperInterfaceInterface.EasyMode())
        {
            return StartInput();
        }

        int landInputCount = 0;
        // Counts touches that began this frame with x strictly between 15% and 85% of the width;
        // on an 800-pixel screen that is 120 < x < 680.
        foreach (Touch touch in Input.touches)
        {
            if (touch.phase == TouchPhase.Began)
            {
                if (touch.position.x > (0.15f * Screen.width))
                {
                    if (touch.position.x < (Screen.width - (0.15f * Screen.width)))
                    {
                        landInputCount++;
                    }
                }
            }
        }

        if (landInputCount > 0)
        {
            return true;
        }
        if (Input.GetMouseButtonDown(0))
        {
            // The mouse band is narrower, the middle half of the screen, using integer division of
            // Screen.width: on 800 pixels, 200 < x < 600.
            if(Input.mousePosition.x > Screen.width/4)
            {
                if (Input.mousePosition.x < 3 * Screen.width / 4)
                {
                    return true;
                }
            }
        }
        if (Input.GetKeyDown(KeyCode.Space))
        {
            return true;
        }
        return false;
    }


    public static bool ResetInput()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            return true;
        }
        if (Input.GetMouseButtonDown(0))
        {
            return true;
        }
        return false;
    }

    public static bool LeftInput()
    {
        // GetMouseButton stays true every frame the button is held, so steering repeats while the
        // pointer is in the leftmost 15%.
        if (Input.GetMouseButton(0))
        {
            if(Input.mousePosition.x < 0.15f*Screen.width)
            {
                return true;
            }
        }
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            return true;
        }
        return false;
    }
    public static bool RightInput()
    {
        if (Input.GetMouseButton(0))
        {
            if (Input.mousePosition.x > Screen.width - (0.15f * Screen.width))
            {
                return true;
            }
        }
        if (Input.GetKey(KeyCode.RightArrow))
        {
            return true;
        }
        return false;
    }
}
