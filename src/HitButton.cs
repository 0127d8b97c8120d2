/*
 * Runs the two-press hit. The first press starts a power bar, and the second fires the player's
 * ball along the camera's look direction with the current power. While the bar runs, Update moves
 * hitPower up and down between 0 and 18, and OnGUI draws the pBar texture indexed by the rounded
 * power. A chip shot also debits one booster and switches the animator back to the default button.
 */
using MoreMountains.NiceVibrations;
using UnityEngine;

public class HitButton : GameInputController {
    [SerializeField]
    private Animator myAnimator;
    private float hitPower;
    public bool powerDown;
    private int screenDevider;
    private int stage;
    private bool shouldAnimateBar;
    private float barValue;
    public Texture2D[] pBar;
    private bool chipState = true;

    public void SetChipActive()
	{
        if (chipState)
        {
            myAnimator.SetTrigger("ShowChipButton");
            chipState = false;
        }

        else
        {
            chipState = true;
            myAnimator.SetTrigger("ShowDefaultButton");
        }

    }

	void OnGUI () {
		
        // Lays out the GUI on an 800x480 virtual screen scaled to the real one.
        GUI.matrix = Matrix4x4.Scale(new Vector3(Screen.width / 800f, Screen.height / 480f, 1f));
        
        if (!shouldAnimateBar) {
            return;
        }

        if (stage == 1) {
            // Rounded power runs from 0 to 18, so pBar needs 19 textures.
            GUI.DrawTexture(new Rect(300, 115, 200, 40), pBar[Mathf.RoundToInt(hitPower)]);
        }
	}

	public void HitButtonPressed (bool isChip)
    {
		stage++;
		
        if(stage == 1)
        {
            StartBarMovement();
        }

        else
        {
			MMVibrationManager.Haptic (HapticTypes.LightImpact);
			MakeAHit(isChip);

            if (isChip)
            {
                StoreManager.instance.DebitBalance("Boosters", 1);
                // Setting chipState to false first makes SetChipActive take its else branch and
                // show the default button.
                chipState = false;
                SetChipActive();
                AudioController.Play("Chip");
            }


			else
			{
                AudioController.Play("Hit");
            }
				}


	}

	public void StartBarMovement () {
        hitPower = 0;
        shouldAnimateBar = true;
	}

    public void StopBarMovement () {
        shouldAnimateBar = false;
	}

	void MakeAHit (bool isChip) {
        StopBarMovement();
		stage = 0;

		// Power is read after StopBarMovement, which freezes it at its current value.
		BallsManager.MyBall.MakeShot(CameraManager.Instance.lookDirection, hitPower, isChip);
	}
    // Update is called once per frame
    void Update() {
        if (!shouldAnimateBar) {
            return;
        }

        

        float deltaTime = Time.deltaTime;

        // Power rises at 9 per second to 18 over 2 seconds, then falls back to 0. For example, at
        // 60 fps each frame moves it by 0.15.
        if (hitPower < 18 && !powerDown)
        {
            hitPower += 9 * deltaTime;

        } else
        {
            powerDown = true;
        }

        if(hitPower > 0 && powerDown)
        {
            hitPower -= 9 * deltaTime;
        } else
        {
            powerDown = false;
        }
        // A long frame can step past either end.
        hitPower = Mathf.Clamp(hitPower, 0f, 18f);


    }
}
