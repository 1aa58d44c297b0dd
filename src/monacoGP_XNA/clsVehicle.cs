/*
 * Simulates one car, either the player's or a computer-driven one, chosen by the world-entity type
 * that setWETAndImage stores along with every sprite it loads, so setWETAndImage must run before
 * draw. For the player, handleInput turns keyboard, D-pad, thumbstick and trigger input into X and
 * Y velocities, and moveEntityPLY applies them, probes the tile under the car with fnIsColliding,
 * derives the driving state and headlight, and drives the engine, skid and ice sound cues. For
 * computer cars, moveEntityAI moves the car relative to the player's speed, wraps it off screen,
 * respawns it beside a road edge found by the tile scanners, and periodically steers it back
 * inside the road. Forward motion is a negative Y velocity, so accelerating subtracts and braking
 * adds. The state field (Normal, Ice, Skid, Crashed) and the current tile written by fnIsColliding
 * link input, movement, drawing and sound.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace monacoGP_XNA
{
	public class clsVehicle
	{
		~clsVehicle()
		{
    }

    /// <summary>
    /// Private levelUtils used only for its window-height and level-width constants; per-frame data
    /// comes from the levelUtils passed into the methods.
    /// </summary>
    private levelUtils lu = new levelUtils();
    private clsGraphicsUtils gClsGPU = new clsGraphicsUtils();

    /// <summary>
    /// Left thumbstick X, scaled by handleInput to the range 0..6 with 3 as centre: (X+1)*100/30
    /// truncated, so X=0 gives 3, X=-1 gives 0 and X=1 gives 6.
    /// </summary>
    private int mintPropX_LThumb;
    /// <summary>
    /// Right trigger scaled to 0..20 as (T+1)*100/5-20: released (T=0) gives 0, fully pressed gives
    /// 20, half pressed gives 10. handleInput treats it as a target speed.
    /// </summary>
    private int mintPropRTriggerPRESSURE;
    private int mintPropLTriggerPRESSURE;
    private int mintPropX;
    /// <summary>
    /// Target X the crashed player slides toward; -1 means no target has been picked yet.
    /// </summary>
    private int mintPropXNewPos;
    private int mintPropXVel;
    private int mintPropY;
    /// <summary>
    /// Player's screen row. It starts at 600, drifts up to 580 while accelerating and back to 600
    /// otherwise, one pixel per processed input step.
    /// </summary>
    private int mintPropYRelCAM;
    /// <summary>
    /// Y velocity. Negative means forward; for the player handleInput clamps it to zero or below at
    /// the end of every call.
    /// </summary>
    private int mintPropYVel;
    /// <summary>
    /// Y velocity saved by pause and restored by unpause.
    /// </summary>
    private int mintPropYVelPAUSE;

    private string mstrPropFile;
    private string mstrPropFileF2;
    /// <summary>
    /// Toggled on each draw: it alternates the two frames of a computer car, and shakes the player
    /// sprite by ±2 pixels while skidding or crashed.
    /// </summary>
    private bool mblnPropF1;

    /// <summary>
    /// Current frame, 0..8, of the player's wheel animation. It counts down and is reset to 8 once
    /// it drops below 0.
    /// </summary>
    private int mintPropIMGCycle;
    private string mstrPropHeadlight;
    private string mstrPropCarDark;

    private int mintPropCurrentSpeed;
    private int mintPropMaxSpeed;
    private int mintPropAcceleration;
    private int mintPropOffRoadSlowDown;
    private int mintPropWorldEntityType;

    private int mintPropState;

    private bool mblnPropHeadLight;
    /// <summary>
    /// One flag per engine-cue slot, 21 entries to match marrCues; the constructor clears them all.
    /// </summary>
    private bool[] mblnPropArrSndHeld;

    /// <summary>
    /// Frame counter for computer cars. The look-ahead and steering block in moveEntityAI runs when
    /// it equals the configured check rate, then resets it.
    /// </summary>
    private int mintPropAICheck;
    /// <summary>
    /// Written by fnIsColliding with the probe position when called for a computer car, then
    /// overwritten in moveEntityAI with the first road X, so after a check it holds a road edge
    /// rather than a coordinate.
    /// </summary>
    private int mintPropAIXLookAhead;
    /// <summary>
    /// Like the field above: after an AI check it holds the last road X, not a Y position.
    /// </summary>
    private int mintPropAIYLookAhead;

    private bool mblnPropAIIsCarriageWay;
    Random rand = new Random();

    /// <summary>
    /// Colour index 0..3 last chosen by fnSetNewColourByNumber.
    /// </summary>
    private int mintPropAINewSkin;
    /// <summary>
    /// Side picked at respawn: 0 puts the car on the left road edge, 1 on the right.
    /// </summary>
    private int mintPropAINewXLeftOrRight;
    /// <summary>
    /// Speed chosen for a computer car; setYVel and setMaxSpeed keep it equal to the maximum speed.
    /// </summary>
    private int mintPropAINewRndNPC_YVel;
    /// <summary>
    /// Set when a computer car leaves the screen and wraps; the next moveEntityAI call then
    /// respawns it with a new side, colour and speed.
    /// </summary>
    private bool mblnPropAIChanged;
    /// <summary>
    /// Latch so the passing-car sound starts once each time a computer car enters the band near the
    /// player, and not on every frame it stays there.
    /// </summary>
    private bool mblnPropAITrigENG;

    /// <summary>
    /// When true, the car keeps its speed instead of taking a random one at respawn.
    /// </summary>
    private bool mblnPropAIIsSlave;
    /// <summary>
    /// Ensures each computer car adds to the pass count and score only once between respawns.
    /// </summary>
    private bool mblnPropAIIsPASS_COUNTED;

    /// <summary>
    /// When true, draw shows the dark sprite for this computer car instead of its coloured frames.
    /// </summary>
    private bool mblnPropAIIsHeadlightOn;
    /// <summary>
    /// Tile type found by the last fnIsColliding call; it is -1 when no tile matched and 99 when
    /// that method flags a road edge.
    /// </summary>
    private int mintPropCurrentTile;

    /// <summary>
    /// Counts handleInput calls; input is only processed when it reaches the rate limit (3, or 2
    /// when crashed or the level is won).
    /// </summary>
    private int mintHandleInput_RateCnt;
    /// <summary>
    /// Calls since the last steering change; steering is accepted only once it reaches the rate
    /// limit plus one.
    /// </summary>
    private int mintHandleInput_SteerCnt;
    /// <summary>
    /// Processed input steps without steering input while in the Ice state; every 8th step eases X
    /// velocity toward zero.
    /// </summary>
    private int mintHandleInput_IceDriftCnt;
    /// <summary>
    /// Counts processed coasting steps; every 7th step bleeds off speed.
    /// </summary>
    private int mintHandleInput_CoastCnt;
    /// <summary>
    /// Acceleration wanted on this call; it is cleared at the start of each handleInput.
    /// </summary>
    private bool mblnHandleIntentACC;
    private bool mblnHandleDiagHeld;
    /// <summary>
    /// Brake intent. It is not cleared per call, so it keeps its last value between processed steps
    /// and feeds setBrakeLight on every call.
    /// </summary>
    private bool mblnIntentBrake;

    /// <summary>
    /// Last index of the tile window scanned by fnIsColliding; the two fields below do the same for
    /// the road-edge scanners.
    /// </summary>
    private int mintIsCollidingArrEndAt;
    private int mintAIGetLeftOrRightValid_ArrEndAt;
    private int mintAIGetRoadEdges_ArrEndAt;

    /// <summary>
    /// Current pair of frames for a computer car; fnSetNewColourByNumber swaps them for a colour
    /// pair at respawn.
    /// </summary>
    private clsSprite mPropSpriteF1;
    private clsSprite mPropSpriteF2;

    /// <summary>
    /// Nine player wheel-animation frames, drawn from _8 down to _0.
    /// </summary>
    private clsSprite mPropSprite_0;
    private clsSprite mPropSprite_1;
    private clsSprite mPropSprite_2;
    private clsSprite mPropSprite_3;
    private clsSprite mPropSprite_4;
    private clsSprite mPropSprite_5;
    private clsSprite mPropSprite_6;
    private clsSprite mPropSprite_7;
    private clsSprite mPropSprite_8;

    private clsSprite mPropSpriteBlueUP;
    private clsSprite mPropSpriteBlueDOWN;
    private clsSprite mPropSpriteYellowUP;
    private clsSprite mPropSpriteYellowDOWN;
    private clsSprite mPropSpriteGreenUP;
    private clsSprite mPropSpriteGreenDOWN;
    private clsSprite mPropSpritePurpleUP;
    private clsSprite mPropSpritePurpleDOWN;

    private clsSprite mPropSprite_Up_CW1;
    private clsSprite mPropSprite_Up_CCW1;
    private clsSprite mPropSprite_Up_CW2;
    private clsSprite mPropSprite_Up_CCW2;
    private clsSprite mPropSprite_Up_CW3;
    private clsSprite mPropSprite_Up_CCW3;
    private clsSprite mPropSprite_Up_CW4;
    private clsSprite mPropSprite_Up_CCW4;
    private clsSprite mPropSprite_Up_CW5;
    private clsSprite mPropSprite_Up_CCW5;

    private clsSprite mPropSprite_Down_CW1;
    private clsSprite mPropSprite_Down_CCW1;
    private clsSprite mPropSprite_Down_CW2;
    private clsSprite mPropSprite_Down_CCW2;
    private clsSprite mPropSprite_Down_CW3;
    private clsSprite mPropSprite_Down_CCW3;
    private clsSprite mPropSprite_Down_CW4;
    private clsSprite mPropSprite_Down_CCW4;
    private clsSprite mPropSprite_Down_CW5;
    private clsSprite mPropSprite_Down_CCW5;

    /// <summary>
    /// Draws since the player's animation last advanced.
    /// </summary>
    private int mintStepANIMState;

    private clsSprite mPropSpriteCarDark;
    private clsSprite mPropSpriteHeadlight;

    /// <summary>
    /// Raised and lowered inside a single fnSetNewColourByNumber call; it is false whenever that
    /// method is entered.
    /// </summary>
    private bool mblnWorking;

		/// <summary>
		/// Engine cue slots indexed by |Y velocity|, 0..20; at most one slot is kept playing at a
		/// time.
		/// </summary>
		private Cue[] marrCues;
    private Cue mCueSKID;
    private Cue mCueICE;
    private Cue mCueAI;
    private Cue mCrash;
    private Cue mCueSimpleSignal;

    /// <summary>
    /// Red and green level of the brake light, ramped by setBrakeLight between about 95 and 255.
    /// </summary>
    private int mintPropCarBrake_RGB_R;
    /// <summary>
    /// Latched brake-light request; once set it stays on until the level reaches 255 and the brake
    /// has been released.
    /// </summary>
    private bool mblnPropCarBrake_IntentOn;

    private Texture2D tex;
    /// <summary>
    /// 1x1 yellow texture stretched into the brake-light rectangle and tinted by the brake level.
    /// </summary>
    private Texture2D mPropTexPLYBrake;

    public clsVehicle()
		{

      // Dim resting level for the brake light.
      mintPropCarBrake_RGB_R = 105;
      mblnPropCarBrake_IntentOn = false;

      // Resting screen row of the player car; acceleration moves it up to 580.
      mintPropYRelCAM = 600;

			mintPropYVel = 0;
			mstrPropFile = "";
      mblnPropF1 = false;
      mblnPropAIIsSlave=false;
      mstrPropFileF2="";

      mintPropIMGCycle = 8;

			mintPropCurrentSpeed = 0;
			// The top speed also sets the engine-animation timing in draw, which uses 20 minus
			// speed.
			mintPropMaxSpeed = 20;
			mintPropAcceleration = 1;
      mintPropOffRoadSlowDown = 2;
			// Cars start as the player until setWETAndImage says otherwise.
			mintPropWorldEntityType = clsConfig.cnstIntWET_PLAYER;

			mintPropState = clsConfig.cnstIntStateNormal;

		// 21 slots cover speeds 0 to 20, the default maximum.
		mblnPropArrSndHeld=new bool[21];
		marrCues=new Cue[21];

		for (int i=0; i<21; i++)
		{
			marrCues[i] = null;
			mblnPropArrSndHeld[i] = false;
		}

		}


    public void setXThumb_L(int inVal)
    {
      mintPropX_LThumb=inVal;
    }

    public int getXThumb_L()
    {
      return mintPropX_LThumb;
    }

    public void setRTrigger(int inVal)
    {
      mintPropRTriggerPRESSURE=inVal;
    }

    public int getRTrigger()
    {
      return mintPropRTriggerPRESSURE;
    }

    public void setLTrigger(int inVal)
    {
      mintPropLTriggerPRESSURE=inVal;
    }

    public int getLTrigger()
    {
      return mintPropLTriggerPRESSURE;
    }


    public bool getBrakeLight()
    {
      return mblnPropCarBrake_IntentOn;
    }

    /// <summary>
    /// Ramps the brake light rather than switching it. A press latches the request, and the level
    /// then climbs by 15 per call, 105 to 255 in 10 calls, even if the brake is released meanwhile.
    /// Only at 255 with the brake released does the request clear; the level then falls by 10 per
    /// call while it is at least 105, ending at 95.
    /// </summary>
    public void setBrakeLight(bool inPhysicalBrakePress)
    {
      if (inPhysicalBrakePress==true)
      {
        mblnPropCarBrake_IntentOn=true;
      }

      if (mblnPropCarBrake_IntentOn==true)
      {


        // Already at full brightness: hold it there, and drop the request only once the physical
        // brake is up.
        if (mintPropCarBrake_RGB_R>=255)
        {
          mintPropCarBrake_RGB_R=255;

          if (inPhysicalBrakePress==false)
          {
            mblnPropCarBrake_IntentOn=false;
          }

        }
        else
        {
        // Rising step; the clamp below keeps the colour channel within 255.
        mintPropCarBrake_RGB_R+=15;

        if (mintPropCarBrake_RGB_R>255)
        {
          mintPropCarBrake_RGB_R=255;
        }

        }
      }

      // Checked after the block above, so the call that clears the request also takes the first
      // downward step.
      if (mblnPropCarBrake_IntentOn==false)
      {
        if (mintPropCarBrake_RGB_R>=105)
        {
          mintPropCarBrake_RGB_R-=10;
        }
      }

    }


    public bool getAIIsSlave()
    {
        return mblnPropAIIsSlave;
    }


    public void setAIIsSlave(bool inIsSlave)
    {
        mblnPropAIIsSlave=inIsSlave;
    }


    public int getAILookAheadX()
    {
      return mintPropAIXLookAhead;
    }

    public int getAILookAheadY()
    {
      return mintPropAIYLookAhead;
    }


    public int getWorldEntityType()
		{
			return mintPropWorldEntityType;
		}


    public int getState()
    {
      return mintPropState;
    }


    public void setState(int inState)
    {
        mintPropState=inState;
    }


    public void setAIIsCarriageWay(bool inCW)
    {
      mblnPropAIIsCarriageWay=inCW;
    }

    public bool getAIIsCarriageWay()
    {
      return mblnPropAIIsCarriageWay;
    }

    /// <summary>
    /// Returns a text label for the current state, or "-1" for any state not listed.
    /// </summary>
    public string getStateAlpha()
    {
      string opVal="-1";

      switch (mintPropState)
      {
     		case clsConfig.cnstIntStateCrashed:
        		opVal="cnstIntCrashing";
        		break;

        case clsConfig.cnstIntStateNormal:
            opVal="cnstIntDriving";
            break;

        case clsConfig.cnstIntStateIce:
          opVal="cnstIntIce";
          break;

        case clsConfig.cnstIntStateSkid:
          opVal="cnstIntSkidding";
          break;


      }
      return opVal;
    }

		public void setX(int inX)
		{
			mintPropX=inX;
		}

    public void setXVel(int inX)
    {
      mintPropXVel=inX;
    }

    public int getXVel()
    {
      return mintPropXVel;
    }

    public int getX()
		{
			return mintPropX;
		}


		public void setY(int inY)
		{
			mintPropY=inY;
		}

		public int getY()
		{
			return mintPropY;
		}


    public int getYVel()
    {
      return mintPropYVel;
    }

    public int getYRelCam()
    {
      return mintPropYRelCAM;
    }

    /// <summary>
    /// Saves and zeroes the Y velocity, stops all looping cues and rumble, and pauses the crash
    /// sound so unpause can resume it. Call pause before unpause, since unpause restores whatever
    /// was last saved.
    /// </summary>
    public void pause(levelUtils inLU)
    {
      mintPropYVelPAUSE=mintPropYVel;
      mintPropYVel=0;

      // killSound sets the engine, skid and ice cues to null, so moveEntityPLY fetches fresh cues
      // after unpausing.
      killSound();

      GamePad.SetVibration(inLU.getPlayerIndex(),0,0);

      if (mCrash != null)
      {
        if (mCrash.IsPlaying)
        {
          mCrash.Pause();
        }
      }

    }

    /// <summary>
    /// Puts back the speed saved by pause and resumes a paused crash cue; other sounds restart
    /// through moveEntityPLY.
    /// </summary>
    public void unpause()
    {
      mintPropYVel=mintPropYVelPAUSE;

      if (mCrash != null)
      {
        if (mCrash.IsPaused)
        {
          mCrash.Resume();
        }
      }
    }

		/// <summary>
		/// For a computer car the new speed also becomes its maximum and its chosen speed, so
		/// fnNPC_BRAIN will not accelerate past it.
		/// </summary>
		public void setYVel(int inYVel)
    {
      mintPropYVel=inYVel;
      if (mintPropWorldEntityType==clsConfig.cnstIntWET_NPC)
      {
          mintPropAINewRndNPC_YVel=mintPropYVel;
          mintPropMaxSpeed=mintPropYVel;
      }
    }


    public bool getHeadLight()
    {
        return mblnPropHeadLight;
    }

    public void setHeadLight(bool inHeadlight)
    {
      mblnPropHeadLight=inHeadlight;
    }


    /// <summary>
    /// Stores the entity type and loads every sprite this car can use, including all colour pairs
    /// for later respawns, plus the brake-light texture. The two frame names, the headlight and the
    /// dark-car names come from the caller; all other asset names are fixed. This method must run
    /// before draw.
    /// </summary>
    public void setWETAndImage(int inWET, string inFN, string inFN2, string inHeadLight, string inCarDark ,ContentManager inCM, Game inGM, GraphicsDevice inGD)
    {
        mintPropWorldEntityType = inWET;

        mstrPropFile = inFN;
      mstrPropFileF2 = inFN2;
      mstrPropHeadlight=inHeadLight;
      mstrPropCarDark=inCarDark;

      // F1 and F2 hold the caller's two frames until fnSetNewColourByNumber replaces them with a
      // colour pair.
      mPropSpriteF1 = new clsSprite();
      mPropSpriteF1.LoadContent(inCM,mstrPropFile);

      mPropSpriteF2 = new clsSprite();
			mPropSpriteF2.LoadContent(inCM,mstrPropFileF2);

      mPropSprite_0 = new clsSprite();
      mPropSprite_0.LoadContent(inCM,"bmpImgCarRed_0");

      mPropSprite_1 = new clsSprite();
      mPropSprite_1.LoadContent(inCM,"bmpImgCarRed_1");

      mPropSprite_2 = new clsSprite();
      mPropSprite_2.LoadContent(inCM,"bmpImgCarRed_2");

      mPropSprite_3 = new clsSprite();
      mPropSprite_3.LoadContent(inCM,"bmpImgCarRed_3");

      mPropSprite_4 = new clsSprite();
      mPropSprite_4.LoadContent(inCM,"bmpImgCarRed_4");

      mPropSprite_5 = new clsSprite();
      mPropSprite_5.LoadContent(inCM,"bmpImgCarRed_5");

      mPropSprite_6 = new clsSprite();
      mPropSprite_6.LoadContent(inCM,"bmpImgCarRed_6");

      mPropSprite_7 = new clsSprite();
      mPropSprite_7.LoadContent(inCM,"bmpImgCarRed_7");

      mPropSprite_8 = new clsSprite();
      mPropSprite_8.LoadContent(inCM,"bmpImgCarRed_8");

      mPropSpriteBlueUP = new clsSprite();
      mPropSpriteBlueDOWN = new clsSprite();
      mPropSpriteBlueUP.LoadContent(inCM,"bmpImgCarBlueUp");
      mPropSpriteBlueDOWN.LoadContent(inCM,"bmpImgCarBlueDown");

      mPropSpriteYellowUP = new clsSprite();
      mPropSpriteYellowDOWN = new clsSprite();
      mPropSpriteYellowUP.LoadContent(inCM,"bmpImgCarYellowUp");
      mPropSpriteYellowDOWN.LoadContent(inCM,"bmpImgCarYellowDown");

      mPropSpriteGreenUP = new clsSprite();
      mPropSpriteGreenDOWN = new clsSprite();
      mPropSpriteGreenUP.LoadContent(inCM,"bmpImgCarGreenUp");
      mPropSpriteGreenDOWN.LoadContent(inCM,"bmpImgCarGreenDown");

      mPropSpritePurpleUP = new clsSprite();
      mPropSpritePurpleDOWN = new clsSprite();
      mPropSpritePurpleUP.LoadContent(inCM,"bmpImgCarPurpleUp");
      mPropSpritePurpleDOWN.LoadContent(inCM,"bmpImgCarPurpleDown");


      // The headlight overlay is drawn only for the player, and the dark sprite only for computer
      // cars.
      mPropSpriteHeadlight = new clsSprite();
			mPropSpriteHeadlight.LoadContent(inCM,mstrPropHeadlight);

      mPropSpriteCarDark = new clsSprite();
			mPropSpriteCarDark.LoadContent(inCM,mstrPropCarDark);




      mPropSprite_Up_CW1 = new clsSprite();
      mPropSprite_Up_CW1.LoadContent(inCM,"bmpImgCarRedUp_CW1");

      mPropSprite_Up_CCW1 = new clsSprite();
      mPropSprite_Up_CCW1.LoadContent(inCM,"bmpImgCarRedUp_CCW1");

      mPropSprite_Up_CW2 = new clsSprite();
      mPropSprite_Up_CW2.LoadContent(inCM,"bmpImgCarRedUp_CW2");

      mPropSprite_Up_CCW2 = new clsSprite();
      mPropSprite_Up_CCW2.LoadContent(inCM,"bmpImgCarRedUp_CCW2");

      mPropSprite_Up_CW3 = new clsSprite();
      mPropSprite_Up_CW3.LoadContent(inCM,"bmpImgCarRedUp_CW3");

      mPropSprite_Up_CCW3 = new clsSprite();
      mPropSprite_Up_CCW3.LoadContent(inCM,"bmpImgCarRedUp_CCW3");

      mPropSprite_Up_CW4 = new clsSprite();
      mPropSprite_Up_CW4.LoadContent(inCM,"bmpImgCarRedUp_CW4");

      mPropSprite_Up_CCW4 = new clsSprite();
      mPropSprite_Up_CCW4.LoadContent(inCM,"bmpImgCarRedUp_CCW4");

      mPropSprite_Up_CW5 = new clsSprite();
      mPropSprite_Up_CW5.LoadContent(inCM,"bmpImgCarRedUp_CW5");

      mPropSprite_Up_CCW5 = new clsSprite();
      mPropSprite_Up_CCW5.LoadContent(inCM,"bmpImgCarRedUp_CCW5");

      mPropSprite_Down_CW1 = new clsSprite();
      mPropSprite_Down_CW1.LoadContent(inCM,"bmpImgCarRedDown_CW1");

      mPropSprite_Down_CCW1 = new clsSprite();
      mPropSprite_Down_CCW1.LoadContent(inCM,"bmpImgCarRedDown_CCW1");

      mPropSprite_Down_CW2 = new clsSprite();
      mPropSprite_Down_CW2.LoadContent(inCM,"bmpImgCarRedDown_CW2");

      mPropSprite_Down_CCW2 = new clsSprite();
      mPropSprite_Down_CCW2.LoadContent(inCM,"bmpImgCarRedDown_CCW2");

      mPropSprite_Down_CW3 = new clsSprite();
      mPropSprite_Down_CW3.LoadContent(inCM,"bmpImgCarRedDown_CW3");

      mPropSprite_Down_CCW3 = new clsSprite();
      mPropSprite_Down_CCW3.LoadContent(inCM,"bmpImgCarRedDown_CCW3");

      mPropSprite_Down_CW4 = new clsSprite();
      mPropSprite_Down_CW4.LoadContent(inCM,"bmpImgCarRedDown_CW4");

      mPropSprite_Down_CCW4 = new clsSprite();
      mPropSprite_Down_CCW4.LoadContent(inCM,"bmpImgCarRedDown_CCW4");

      mPropSprite_Down_CW5 = new clsSprite();
      mPropSprite_Down_CW5.LoadContent(inCM,"bmpImgCarRedDown_CW5");

      mPropSprite_Down_CCW5 = new clsSprite();
      mPropSprite_Down_CCW5.LoadContent(inCM,"bmpImgCarRedDown_CCW5");



      // 1x1 colour texture so SpriteBatch can fill any rectangle with it.
      mPropTexPLYBrake=new Texture2D(inGD,1,1,false,SurfaceFormat.Color);//Color can be any colour you want.

      // Yellow times the tint Color(R,R,0) used in draw leaves the red and green levels at R,
      // giving a dim or bright yellow brake light.
      mPropTexPLYBrake.SetData<Color>(new[] { Color.Yellow });

    }

    /// <summary>
    /// Renders the car. The player is drawn at its fixed screen row with an animation whose speed
    /// follows velocity, plus a headlight and brake light. A computer car is drawn at its own Y,
    /// alternating two frames while moving or showing the dark sprite when its headlight flag is
    /// set. Positions are shifted by the camera's X offset.
    /// </summary>
    public void draw(SpriteBatch inSB,clsCamera inCam, bool inPlayerHeadlight, GraphicsDevice inGD)
    {
     switch (mintPropWorldEntityType)
     {
       case clsConfig.cnstIntWET_PLAYER:

          //Car Play Stuff Here


          int useRPM=Math.Abs(mintPropYVel);

          // The frame counter reaches -1 after showing frame 0; wrapping it here restarts the
          // cycle at frame 8.
          if (mintPropIMGCycle<0)
          {
            mintPropIMGCycle=8;
          }

          int driveX=0;

          // Alternate -2 and +2 pixels on each draw to shake the car while it skids or is crashed.
          if (this.getState()==clsConfig.cnstIntStateSkid || this.getState()==clsConfig.cnstIntStateCrashed)
          {
              if (mblnPropF1==true)
              {
                  driveX=-2;
                  mblnPropF1=false;
              }
              else
              {
                  driveX=2;
                  mblnPropF1=true;
              }
          }



          // Draws to wait between animation frames: speed 10 gives (20-10)*20 = 200, speed 19
          // gives 20, and speed 20 or more gives 0 or less, so the frame advances on every draw.
          int intStepDelayRateForANIM=(20-useRPM)*20;


          // This counter keeps rising while the car is stopped, so once it moves again the first
          // frame step can come at once.
          mintStepANIMState++;

          // Every case draws its frame and, only while moving, steps to the next lower frame once
          // the delay is reached; a stopped car holds its frame.
          switch (mintPropIMGCycle)
          {
              case 0:
              gClsGPU.drawSpriteByCopy(mPropSprite_0, inSB, mintPropX + inCam.getXOffSet() + driveX, mintPropYRelCAM);

          if (useRPM>0)
          {

              if (mintStepANIMState>=intStepDelayRateForANIM)
              {
                mintPropIMGCycle--;
                mintStepANIMState=0;
              }

       }

              break;
              case 1:
                 gClsGPU.drawSpriteByCopy(mPropSprite_1, inSB, mintPropX + inCam.getXOffSet() + driveX,  mintPropYRelCAM);

              if (useRPM>0)
              {

              if (mintStepANIMState>=intStepDelayRateForANIM)
              {
                mintPropIMGCycle--;
                mintStepANIMState=0;
              }

			}

              break;
              case 2:
                 gClsGPU.drawSpriteByCopy(mPropSprite_2, inSB, mintPropX + inCam.getXOffSet() + driveX,  mintPropYRelCAM);

              if (useRPM>0)
              {

                if (mintStepANIMState>=intStepDelayRateForANIM)
                {
                  mintPropIMGCycle--;
                  mintStepANIMState=0;
                }

				}

              break;
              case 3:
                 gClsGPU.drawSpriteByCopy(mPropSprite_3, inSB, mintPropX + inCam.getXOffSet() + driveX,  mintPropYRelCAM);

                if (useRPM>0)
                {

                  if (mintStepANIMState>=intStepDelayRateForANIM)
                  {
                    mintPropIMGCycle--;
                    mintStepANIMState=0;
                  }

				}

                  break;
              case 4:
                 gClsGPU.drawSpriteByCopy(mPropSprite_4, inSB, mintPropX + inCam.getXOffSet() + driveX,  mintPropYRelCAM);

                  if (useRPM>0)
                  {

                    if (mintStepANIMState>=intStepDelayRateForANIM)
                    {
                      mintPropIMGCycle--;
                      mintStepANIMState=0;
                    }

				}

                  break;
              case 5:
                 gClsGPU.drawSpriteByCopy(mPropSprite_5, inSB, mintPropX + inCam.getXOffSet() + driveX,  mintPropYRelCAM);

                    if (useRPM>0)
                    {

                      if (mintStepANIMState>=intStepDelayRateForANIM)
                      {
                        mintPropIMGCycle--;
                        mintStepANIMState=0;
                      }

					}

                  break;
              case 6:
                 gClsGPU.drawSpriteByCopy(mPropSprite_6, inSB, mintPropX + inCam.getXOffSet() + driveX,  mintPropYRelCAM);

                    if (useRPM>0)
                    {

                      if (mintStepANIMState>=intStepDelayRateForANIM)
                      {
                        mintPropIMGCycle--;
                        mintStepANIMState=0;
                      }

					}

                  break;
              case 7:
                 gClsGPU.drawSpriteByCopy(mPropSprite_7, inSB, mintPropX + inCam.getXOffSet() + driveX,  mintPropYRelCAM);

                      if (useRPM>0)
                      {

                        if (mintStepANIMState>=intStepDelayRateForANIM)
                        {
                          mintPropIMGCycle--;
                          mintStepANIMState=0;
                        }

              }

                  break;
              case 8:
                 gClsGPU.drawSpriteByCopy(mPropSprite_8, inSB, mintPropX + inCam.getXOffSet() + driveX,  mintPropYRelCAM);

                  if (useRPM>0)
                  {

                    if (mintStepANIMState>=intStepDelayRateForANIM)
                    {
                      mintPropIMGCycle--;
                      mintStepANIMState=0;
                    }

				}

                  break;
          }


		if (mblnPropHeadLight==true)
		{

			int heady=0;
			int headx=0;

		   // The headlight is placed 88 pixels left of and 138 pixels above the car's screen
		   // position.
		   headx=mintPropX - 103 + 15;

		   heady=mintPropYRelCAM - 138;

		   gClsGPU.drawSpriteByCopy(this.mPropSpriteHeadlight,inSB, headx + inCam.getXOffSet(),heady,true,255,255,255,5);

		}

  // Car Play Stuff Here - End
  Rectangle r = new Rectangle(mintPropX + inCam.getXOffSet() + 11, mintPropYRelCAM + 32, 8, 3);

  // Brake light: an 8x3 rectangle 11 pixels right of and 32 below the car's top-left corner,
  // tinted with the current brake level.
  Color outCol = new Color (mintPropCarBrake_RGB_R, mintPropCarBrake_RGB_R, 0);
  inSB.Draw(this.mPropTexPLYBrake,r,outCol);





     break;

       case clsConfig.cnstIntWET_NPC:
//AI Car Stuff Here

        if (this.mblnPropAIIsHeadlightOn==true)
        {
          // Computer cars use their own Y as a screen position, unlike the player, who uses the
          // camera-relative row.
          gClsGPU.drawSpriteByCopy(this.mPropSpriteCarDark,inSB,this.mintPropX + inCam.getXOffSet(),this.mintPropY);

        }
        else
        {

        // A moving car swaps frames on every draw; a stopped one shows F1 and resets the toggle so
        // it resumes from F2.
        if (Math.Abs(mintPropYVel)>0)
        {
          if (mblnPropF1==true)
          {
              gClsGPU.drawSpriteByCopy(this.mPropSpriteF2,inSB,this.mintPropX + inCam.getXOffSet(),this.mintPropY);
              mblnPropF1=false;
          }
          else
          {
            gClsGPU.drawSpriteByCopy(this.mPropSpriteF1,inSB,this.mintPropX + inCam.getXOffSet(),this.mintPropY);
            mblnPropF1=true;
          }

        }
        else
        {
          mblnPropF1=false;
          gClsGPU.drawSpriteByCopy(this.mPropSpriteF1,inSB,this.mintPropX + inCam.getXOffSet(),this.mintPropY);
        }

//AI Car Stuff Here - End
        }
      break;

      }

	}


    public int getCurrentTile()
    {
      return mintPropCurrentTile;
    }


    /// <summary>
    /// Immediately stops and discards every engine cue, and the skid and ice cues. Those two are
    /// handled on the first loop pass, after which they are null.
    /// </summary>
    public void killSound()
    {

      for (int snd=0; snd<=marrCues.GetUpperBound(0); snd++)
      {
        if (marrCues[snd]!=null)
        {
          marrCues[snd].Stop(AudioStopOptions.Immediate);
          marrCues[snd]=null;
        }

        if (mCueICE!=null)
        {
          mCueICE.Stop(AudioStopOptions.Immediate);
          mCueICE=null;
        }

        if (mCueSKID!=null)
        {
          mCueSKID.Stop(AudioStopOptions.Immediate);
          mCueSKID=null;
        }
      }

    }

    /// <summary>
    /// Stops every engine cue with its authored ending; used when the tile type changes so the
    /// tunnel or open-road variant is fetched again.
    /// </summary>
    private void resetCueButIn()
    {

      for (int snd=0; snd<=marrCues.GetUpperBound(0); snd++)
      {
        if (marrCues[snd]!=null)
        {
          marrCues[snd].Stop(AudioStopOptions.AsAuthored);
          marrCues[snd]=null;
        }
      }


    }

    /// <summary>
    /// Stops every cue in the array except the one at inResetButIn, so only the cue for the current
    /// speed keeps playing.
    /// </summary>
    private void resetCueButIn(Cue[] inCue, int inResetButIn)
    {

      for (int snd=0; snd<=inCue.GetUpperBound(0); snd++)
      {
        if (snd!=inResetButIn)
        {
          if (inCue[snd]!=null)
          {
            inCue[snd].Stop(AudioStopOptions.AsAuthored);
            inCue[snd]=null;
          }
        }
      }


    }


		/// <summary>
		/// Processes player input at a reduced rate. Counters gate how often speed and steering may
		/// change, the rumble is set from the crash and skid cues, and steering and acceleration
		/// come from the thumbstick, triggers, D-pad, A/B buttons and arrow keys. Coasting,
		/// off-road slowdown and X-velocity decay follow. The brake light, speed limit, X limit and
		/// the no-reverse clamp run on every call.
		/// </summary>
		public void handleInput(int inGameState, levelUtils inLU)
		{
      mintHandleInput_RateCnt++;
      mintHandleInput_SteerCnt++;

      mblnHandleIntentACC=false;
      mblnHandleDiagHeld=false;

      // Cleared when crashed, which skips all driver input but still lets coasting and recovery
      // run.
      bool boolHandleIn=true;

      int intHandleInputRateLimiter=-1;

      // Crashed or winning processes every 2nd call instead of every 3rd, so speed bleeds off
      // sooner.
      if ((mintPropState==clsConfig.cnstIntStateCrashed) || (inGameState==clsConfig.cnstIntStateLevelWINNER))
      {
        intHandleInputRateLimiter=2;
      }
      else
      {
        intHandleInputRateLimiter=3;
      }

      // The counter is clamped so a drop of the limit from 3 to 2 cannot leave it past the value
      // tested below.
      if (mintHandleInput_RateCnt>intHandleInputRateLimiter)
      {
        mintHandleInput_RateCnt=intHandleInputRateLimiter;
      }

      // Counter runs 1, 2, 3 then processes and resets, so with the normal limit this block runs
      // on every 3rd call.
      if (mintHandleInput_RateCnt==intHandleInputRateLimiter)
      {

        mintHandleInput_RateCnt=0;

        if (mintPropState==clsConfig.cnstIntStateCrashed)
        {
          boolHandleIn=false;
        }
        else if (mintPropState==clsConfig.cnstIntStateSkid)
        {

        }
        else if ((mintPropState==clsConfig.cnstIntStateNormal) || (mintPropState==clsConfig.cnstIntStateIce))
        {
          // Rumble is cleared on each processed step in Normal or Ice, then raised again below
          // while the crash or skid cue plays.
          GamePad.SetVibration(inLU.getPlayerIndex(),0,0);
        }


        if ((mCrash!=null) && (mCrash.IsPlaying==true) && (inGameState==clsConfig.cnstIntStateLevelRUNNING))
        {
          GamePad.SetVibration(inLU.getPlayerIndex(),0.8f,0);
        }


        // Checked after the crash rumble, so a playing skid cue sets the rumble to 0.4 on the same
        // step.
        if ((mCueSKID!=null) && (mCueSKID.IsPlaying==true) && (inGameState==clsConfig.cnstIntStateLevelRUNNING))
        {
          GamePad.SetVibration(inLU.getPlayerIndex(),0.4f,0);
        }

		// Driver input is ignored while crashed or once the level is won.
		if ((boolHandleIn == true) && inGameState != clsConfig.cnstIntStateLevelWINNER)
		{


		if (this.getState()!=clsConfig.cnstIntStateCrashed)
			{
				GamePadState gMS=GamePad.GetState(inLU.getPlayerIndex());
				// Example: a stick pushed halfway left (X=-0.5) gives (0.5*100)/30 = 1.67,
				// truncated to 1, which is the semi-left band.
				int intLeftThumbScaled=(int)((gMS.ThumbSticks.Left.X + 1) * 100 / 30.0f);

			  this.setXThumb_L(intLeftThumbScaled);


				GamePadState gR=GamePad.GetState(inLU.getPlayerIndex());
				int intRightTriggerScaled=(int)((gR.Triggers.Right + 1) * 100 / 5.0f);


				// Subtracting 20 maps the released trigger to 0 and full pressure to 20.
				this.setRTrigger(intRightTriggerScaled-20);


				GamePadState gL=GamePad.GetState(inLU.getPlayerIndex());
				int intLeftTriggerScaled=(int)((gL.Triggers.Left + 1) * 100 / 5.0f);


				this.setLTrigger(intLeftTriggerScaled-20);


				// The thumbstick sets X velocity outright rather than adding to it. Bands 1 and 2
				// give -1, 0 gives -2, 4 and 5 give +1, and 6 gives +2. The trigger test below
				// sits inside this steering gate too.
				if (mintHandleInput_SteerCnt>=(intHandleInputRateLimiter+1))
				{

                  if (this.getXThumb_L()==3)
                  {
//Centre Thumb
                  }
                  else if (this.getXThumb_L()==2)
                  {
                    //Slight left
                    mintHandleInput_SteerCnt=0;
                      this.mintPropXVel=-1;
                  }

                  else if (this.getXThumb_L()==1)
                  {
                    //Semi left
                    mintHandleInput_SteerCnt=0;
                       this.mintPropXVel=-1;
                  }

                  else if (this.getXThumb_L()==0)
                  {
                    //Hard left
                      mintHandleInput_SteerCnt=0;
                       this.mintPropXVel=-2;
                  }

                  else if (this.getXThumb_L()==4)
                  {

                    //Slight right
                       mintHandleInput_SteerCnt=0;
                       this.mintPropXVel=1;
                  }

                  else if (this.getXThumb_L()==5)
                  {

                    //Semi right
                       mintHandleInput_SteerCnt=0;
                       this.mintPropXVel=1;
                  }

                  else if (this.getXThumb_L()==6)
                  {
                    //Hard right
                       mintHandleInput_SteerCnt=0;
                       this.mintPropXVel=2;
                   }




                  // The right trigger acts as a target speed: with the left trigger up, accelerate
                  // while |Y velocity| is below the trigger value, or always at full pressure
                  // (20). Example: a half-pressed trigger gives 10, so the car accelerates up to
                  // speed 10.
                  if (this.getLTrigger()<=0)
                  {
                    if (Math.Abs(this.mintPropYVel)<this.getRTrigger() || this.getRTrigger()==20 )
                    {
                       mblnHandleIntentACC=true;
                    }
                  }

              }
    }


        GamePadState gMS2=GamePad.GetState(inLU.getPlayerIndex());
        // Diagonals are checked first. Each sets mblnHandleDiagHeld, which keeps the
        // single-direction checks below from adding a second speed or steering step.
        if ((Keyboard.GetState(PlayerIndex.One).IsKeyDown(Keys.Up)==true && Keyboard.GetState(PlayerIndex.One).IsKeyDown(Keys.Left)==true) || (gMS2.DPad.Up==ButtonState.Pressed && gMS2.DPad.Left==ButtonState.Pressed))  //Up Left
        {
          mblnHandleIntentACC=true;
          mblnHandleDiagHeld=true;
          mblnIntentBrake=false;

          // Steering from keys or D-pad adds one acceleration step to X velocity at most once per
          // steering window.
          if (this.mintHandleInput_SteerCnt>=(intHandleInputRateLimiter+1))
          {
            mintHandleInput_SteerCnt=0;
            mintPropXVel-=mintPropAcceleration;
          }
        }



        GamePadState gMS3=GamePad.GetState(inLU.getPlayerIndex());
        if ((Keyboard.GetState(PlayerIndex.One).IsKeyDown(Keys.Up)==true && Keyboard.GetState(PlayerIndex.One).IsKeyDown(Keys.Right)==true) || (gMS3.DPad.Up==ButtonState.Pressed && gMS3.DPad.Right==ButtonState.Pressed))  //Up Right
        {
          mblnHandleIntentACC=true;
          mblnHandleDiagHeld=true;
          mblnIntentBrake=false;

          if (this.mintHandleInput_SteerCnt>=(intHandleInputRateLimiter+1))
          {
            mintHandleInput_SteerCnt=0;
            mintPropXVel+=mintPropAcceleration;
          }
        }



        GamePadState gMS4=GamePad.GetState(inLU.getPlayerIndex());
        // Down with a side direction brakes by adding one step toward zero and steers the same
        // way.
        if ((Keyboard.GetState(PlayerIndex.One).IsKeyDown(Keys.Down)==true && Keyboard.GetState(PlayerIndex.One).IsKeyDown(Keys.Left)==true) || (gMS4.DPad.Down==ButtonState.Pressed && gMS4.DPad.Left==ButtonState.Pressed))  //Down Left
        {
        // Braking adds to the negative velocity; the clamp at the end of this method stops it at
        // zero, so the car cannot reverse.
        mintPropYVel+=mintPropAcceleration;

        if (this.mintHandleInput_SteerCnt>=(intHandleInputRateLimiter+1))
        {
          mintHandleInput_SteerCnt=0;
          mintPropXVel-=mintPropAcceleration;

        }
        mblnHandleDiagHeld=true;
        mblnIntentBrake=true;

        }


        GamePadState gMS5=GamePad.GetState(inLU.getPlayerIndex());
        if ((Keyboard.GetState(PlayerIndex.One).IsKeyDown(Keys.Down)==true && Keyboard.GetState(PlayerIndex.One).IsKeyDown(Keys.Right)==true) || (gMS5.DPad.Down==ButtonState.Pressed && gMS5.DPad.Right==ButtonState.Pressed))  //Down Right
        {
        mintPropYVel+=mintPropAcceleration;

        if (this.mintHandleInput_SteerCnt>=(intHandleInputRateLimiter+1))
        {
          mintHandleInput_SteerCnt=0;
          mintPropXVel+=mintPropAcceleration;

        }
        mblnHandleDiagHeld=true;
        mblnIntentBrake=true;

        }


        // Single directions apply only when no diagonal was held.
        if (mblnHandleDiagHeld==false)
        {




        GamePadState gMS6=GamePad.GetState(inLU.getPlayerIndex());
        // Up, D-pad up or A requests acceleration and cancels braking.
        if (!Keyboard.GetState(PlayerIndex.One).IsKeyDown(Keys.Up) && gMS6.DPad.Up!=ButtonState.Pressed && gMS6.Buttons.A!=ButtonState.Pressed)
        {

        }
        else
        {
            mblnHandleIntentACC=true;
            mblnIntentBrake=false;
		}


		GamePadState gMS7=GamePad.GetState(inLU.getPlayerIndex());
		// Down, D-pad down, B or any left-trigger pressure brakes by one step on each processed
		// call.
		if (!Keyboard.GetState(PlayerIndex.One).IsKeyDown(Keys.Down) && gMS7.DPad.Down!=ButtonState.Pressed && gMS7.Buttons.B!=ButtonState.Pressed && getLTrigger()<=0)
		{
            mblnIntentBrake=false;
        }
        else
        {
            mintPropYVel+=mintPropAcceleration;
            mblnIntentBrake=true;
        }



        GamePadState gMS8=GamePad.GetState(inLU.getPlayerIndex());
        // Left and right share the steering window, so the first one accepted resets it and blocks
        // the other until it reopens.
        if (!Keyboard.GetState(PlayerIndex.One).IsKeyDown(Keys.Left) && gMS8.DPad.Left!=ButtonState.Pressed)
        {

        }
        else
        {
          if (this.mintHandleInput_SteerCnt>=(intHandleInputRateLimiter+1))
					{
						mintHandleInput_SteerCnt=0;
						mintPropXVel-=mintPropAcceleration;

					}


				}

				GamePadState gMS9=GamePad.GetState(inLU.getPlayerIndex());

				if (!Keyboard.GetState(PlayerIndex.One).IsKeyDown(Keys.Right) && gMS9.DPad.Right!=ButtonState.Pressed)
				{
				}
				else
				{
					if (this.mintHandleInput_SteerCnt>=(intHandleInputRateLimiter+1))
					{
						mintHandleInput_SteerCnt=0;
						mintPropXVel+=mintPropAcceleration;

					}
        	}
      }
    }



    // Coasting on a non-drivable tile above speed 2 loses the off-road slowdown (2) on each
    // processed step.
    if (mblnHandleIntentACC==false && this.fnTileIsDrivableOn(this.getCurrentTile())==false  && this.mintPropYVel<-2)
    {
        mintPropYVel+=mintPropOffRoadSlowDown;
    }

    // Acceleration requests apply only while the level is running; they are ignored in a skid, but
    // the screen row still moves up.
    if (mblnHandleIntentACC==true && inGameState==clsConfig.cnstIntStateLevelRUNNING)
    {
        if (this.getState()!=clsConfig.cnstIntStateSkid)
            {
   	        	mintPropYVel-=mintPropAcceleration;

              // Off road, accelerating nets +1 per step (-1 then +2) above speed 2, and at lower
              // speeds the car is held at a crawl of -1.
              if (this.fnTileIsDrivableOn(this.getCurrentTile())==false)
            	{
                  if (mintPropYVel<-2)
                    {
                        mintPropYVel+=mintPropOffRoadSlowDown;
                    }

                  else
                  {
                    // Keeps a car stuck off road creeping forward instead of stopping.
                    mintPropYVel=-1;
                  }
            	}

           }
        mblnHandleIntentACC=false;

        // Moves the car up the screen by one pixel per step toward row 580 while accelerating.
        if (mintPropYRelCAM>580)
        {
          mintPropYRelCAM--;
        }

    }
    else if (this.getState()==clsConfig.cnstIntStateCrashed)
    {
        // A crashed car returns to Normal once its speed has dropped to the configured crash speed
        // or below.
        if (Math.Abs(this.getYVel())<=inLU.gClsConfig.getPLYCrashSpeed())
        {
            this.setState(clsConfig.cnstIntStateNormal);
        }
    }
    else
    {

        // Without acceleration the car eases back down to its resting row of 600.
        if (mintPropYRelCAM<600)
        {
          mintPropYRelCAM++;
        }


    }

// True when the trigger is partly pressed and the car is already faster than that target, so it
// coasts down toward it.
bool boolMinRTriggerSetAndInPlay;
boolMinRTriggerSetAndInPlay=false;


if (this.getRTrigger()>0)
{
  if (Math.Abs(this.mintPropYVel)>this.getRTrigger())
  {
    boolMinRTriggerSetAndInPlay=true;
  }
}



// Coasting applies when no speed input is held (no Up or Down key, no trigger, D-pad up or down,
// or A), or whenever the level is won, the car skids or crashes, or it exceeds its trigger target.
if ((Keyboard.GetState(PlayerIndex.One).IsKeyDown(Keys.Up)==false && Keyboard.GetState(PlayerIndex.One).IsKeyDown(Keys.Down)==false && this.getRTrigger()==0  && GamePad.GetState(inLU.getPlayerIndex()).DPad.Up!=ButtonState.Pressed && GamePad.GetState(inLU.getPlayerIndex()).DPad.Down!=ButtonState.Pressed && GamePad.GetState(inLU.getPlayerIndex()).Buttons.A!=ButtonState.Pressed) || (inGameState==clsConfig.cnstIntStateLevelWINNER || this.getState()==clsConfig.cnstIntStateSkid || this.getState()==clsConfig.cnstIntStateCrashed || boolMinRTriggerSetAndInPlay==true))
{

mintHandleInput_CoastCnt++;

// Every 7th coasting step bleeds speed: one acceleration step in Normal or Ice, 3 when crashed or
// skidding. With the normal limit of 3 that is once every 21 calls.
if (mintHandleInput_CoastCnt==7)
{
	if (mintPropState==clsConfig.cnstIntStateNormal || mintPropState==clsConfig.cnstIntStateIce)
	{
		this.mintPropYVel+=this.mintPropAcceleration;
	}
	else if (mintPropState==clsConfig.cnstIntStateCrashed)
	{
		this.mintPropYVel+=3;
	}
	else if (mintPropState==clsConfig.cnstIntStateSkid)
	{
		this.mintPropYVel+=3;
	}
	mintHandleInput_CoastCnt=0;
}





}

// In the Ice state, sideways drift decays slowly: without steering input, X velocity moves one
// step toward zero only on every 8th processed step.
if (this.mintPropState==clsConfig.cnstIntStateIce)
{
  if (!Keyboard.GetState(PlayerIndex.One).IsKeyDown(Keys.Left) && !Keyboard.GetState(PlayerIndex.One).IsKeyDown(Keys.Right) && GamePad.GetState(inLU.getPlayerIndex()).DPad.Left!=ButtonState.Pressed && GamePad.GetState(inLU.getPlayerIndex()).DPad.Right!=ButtonState.Pressed || inGameState==clsConfig.cnstIntStateLevelWINNER)
  {
  mintHandleInput_IceDriftCnt++;

    if (this.mintHandleInput_IceDriftCnt>=8 )
    {
      if (this.mintPropXVel!=0)
      {
        if (this.mintPropXVel<0)
        {
          this.mintPropXVel+=this.mintPropAcceleration;
        }
        else
        {
          this.mintPropXVel-=this.mintPropAcceleration;
        }
      }

      mintHandleInput_IceDriftCnt=0;
    }
  }
}
else
{

// Elsewhere, X velocity moves one step toward zero on every processed step, but only with no side
// keys or D-pad and the thumbstick in its centre band (3).
if (!Keyboard.GetState(PlayerIndex.One).IsKeyDown(Keys.Left) && !Keyboard.GetState(PlayerIndex.One).IsKeyDown(Keys.Right) && this.getXThumb_L()==3 && GamePad.GetState(inLU.getPlayerIndex()).DPad.Left!=ButtonState.Pressed && GamePad.GetState(inLU.getPlayerIndex()).DPad.Right!=ButtonState.Pressed || inGameState==clsConfig.cnstIntStateLevelWINNER)
{


  if (this.mintPropXVel!=0)
  {

    if (this.mintPropXVel<0)
    {
      this.mintPropXVel+=this.mintPropAcceleration;
    }
    else
    {
      this.mintPropXVel-=this.mintPropAcceleration;
    }
  }

}
}




    }//End of if rate limiter


    // Runs on every call with the last brake intent, so the brake-light ramp moves once per frame.
    this.setBrakeLight(this.mblnIntentBrake);

   	// Above the top speed, each call takes one unit off the negative velocity.
   	if (Math.Abs(mintPropYVel)>this.mintPropMaxSpeed)
    {
         mintPropYVel++;
    }



    // X velocity above 3 in magnitude loses one unit per call; the thumbstick and key steering can
    // push it past 3.
    if (Math.Abs(mintPropXVel)>3)
    {
      if (mintPropXVel>0)
        {
        mintPropXVel--;
        }
        else
        {
          mintPropXVel++;
        }
    }



    // A positive Y would mean reversing; the player stops at zero instead.
    if (mintPropYVel>0)
    {
       mintPropYVel=0;
  	}


}


/// <summary>
/// Finds the left and right road edges in the tile row that contains the given box (40 pixels tall)
/// and reports through the ref parameters whether that row is a dual carriageway. The return value
/// is always 0. First X is the X of the first drivable tile. Last X is the X of the drivable tile
/// just before the first non-drivable one, plus 10. On a carriageway both edges are moved 160
/// pixels right when the right side is picked.
/// </summary>
private int fnGetAI_X_RoadEdges(int inPlayerX, int inPlayerY, int inCameraY, clsTile[] inTiles, ref bool outIsCarriage, ref int outFirstRoadX, ref int outLastRoadX, int inGameState, int inPLY_XCoord)
{
  int opVal=0;
  bool blnJustOneLoop=true;

  int intPlayerTop=inPlayerY;
  int intPlayerBot=intPlayerTop+40;

  int intPos=Math.Abs(inCameraY);

  int intWorkTileY=0;
  int intWorkTileHeight=0;

  int intThis_X_SINGLE_TILE=-1;

  int intLastTile_X_NEXT_TILE=-1;


  bool boolFound=false;

  bool blnCarriage=false;


  if (blnJustOneLoop==true)
  {

  int intTileYRelCam=0;
  // The scan window starts 6 entries before the camera Y divided by 5 (never below 0) and spans
  // 158 more entries.
  int intArrStartAt=(inCameraY/5)-6;

  if (intArrStartAt<0) {intArrStartAt=0;}

  // When the window end passes the array's last index, it is pulled back by 9.
  this.mintAIGetRoadEdges_ArrEndAt=(intArrStartAt+158);
  if (this.mintAIGetRoadEdges_ArrEndAt>inTiles.GetUpperBound(0))
  {
  	this.mintAIGetRoadEdges_ArrEndAt-=9;
  }

  for (int i=intArrStartAt; i<=this.mintAIGetRoadEdges_ArrEndAt; i++)
  {

      // Only tiles from 80 pixels above the screen to the bottom of the window are examined.
      intTileYRelCam=inTiles[i].getPropY()-inCameraY;

    if (intTileYRelCam>=-80 && intTileYRelCam<=lu.gcnstIntWindowHeight)
    {
            //CheckTileHere
            intWorkTileY=inTiles[i].getPropY();
            // Tile Y is made screen-relative with the absolute camera offset; the box must lie
            // entirely within the tile's 80-pixel height.
            intWorkTileY-=Math.Abs(intPos);
            intWorkTileHeight=intWorkTileY+80;

            if (intPlayerTop>=intWorkTileY && intPlayerBot<=intWorkTileHeight)
            {
                //Within Range For Consideration

                if (intThis_X_SINGLE_TILE==-1)
                {
                    // The carriageway test runs for each matching tile until the first drivable
                    // tile is found, so the result reflects the row's leading tiles.
                    blnCarriage=this.fnIsCarriageWay(inTiles, i);
                    outIsCarriage=blnCarriage;
                }

                boolFound=true;


				// The first drivable tile in the row gives the left edge.
				if (fnTileIsDrivableOn(inTiles[i].getType())==true)
                {
                    if (intThis_X_SINGLE_TILE==-1)
                    {
                      intThis_X_SINGLE_TILE=inTiles[i].getPropX();
                    }

                }

                if (intThis_X_SINGLE_TILE!=-1)
                {

                // The right edge is found where a non-drivable entry follows a drivable one; the
                // previous array entry is taken as the tile to its left.
                if (this.fnTileIsDrivableOn(inTiles[i].getType())==false)
                {
                  int intPrevArrPtr=i-1;
                  // Keeps the neighbour index at 0 or above for the first tile in the array.
                  if (intPrevArrPtr<0 || intPrevArrPtr>inTiles.GetUpperBound(0)) {intPrevArrPtr=0;}

                  if (this.fnTileIsDrivableOn(inTiles[intPrevArrPtr].getType())==true)
                  {
                    if (intLastTile_X_NEXT_TILE==-1)
                    {
                      boolFound=true;
                      intLastTile_X_NEXT_TILE=inTiles[intPrevArrPtr].getPropX() + 10;
                    }
                  }
                }



                // Stop scanning as soon as both edges are known.
                if (intLastTile_X_NEXT_TILE != -1 && intThis_X_SINGLE_TILE != -1)
                {
                  if (boolFound==true)
                  {
                    break;
                  }
                }

              }


            }//End of Within Range For Consideration


    }//End of Within Search Range.

  }

  }


  if (blnJustOneLoop==true)
  {

    if (blnCarriage==true)
    {

      int intSide=0;


      // While the level runs, the side follows the player: player X of 120 or less picks the left
      // carriageway, otherwise the right. Outside that, the side is random.
      if (inGameState==clsConfig.cnstIntStateLevelRUNNING) //gamestate level is running AI is adjusting
      {

        if (inPLY_XCoord<=120)
        {
          intSide=0;
        }
        else
        {
          intSide=1;
        }

      }
      else
      {
              intSide=rand.Next(2);// Random 0=Left,1=Right
      }



      if (intSide==0)
      {
        outFirstRoadX=intThis_X_SINGLE_TILE;
        outLastRoadX=intLastTile_X_NEXT_TILE;
      }
      else
      {
        // Example: edges 40 and 110 on the left carriageway become 200 and 270 on the right one.
        outFirstRoadX=intThis_X_SINGLE_TILE+160;
        outLastRoadX=intLastTile_X_NEXT_TILE+160;
      }
    }
    else
    {
      outFirstRoadX=intThis_X_SINGLE_TILE;
      outLastRoadX=intLastTile_X_NEXT_TILE;
    }
    }
    return opVal;
}

/// <summary>
/// Returns one road edge in the row containing the given box: with inLeft, the X of the first
/// drivable tile; otherwise the X of the drivable tile before the first non-drivable one, plus 10.
/// The result is -1 if none is found. On a carriageway, 160 is added when the right side is chosen,
/// by the same player-X rule as fnGetAI_X_RoadEdges. It uses a wider window starting 12 entries
/// before the camera Y divided by 5.
/// </summary>
private int fnGetAI_X_LeftOrRightValid(int inPlayerX, int inPlayerY, int inCameraY, clsTile[] inTiles, bool inLeft, bool inCalledByPlayer, ref bool outIsCarriage, int inGameState, int inPLY_XCoord)
	{
  int opVal=0;
  bool blnJustOneLoop=true;

  int intPlayerTop=inPlayerY;
  int intPlayerBot=intPlayerTop+40;

  int intPos=Math.Abs(inCameraY);

  int intWorkTileY=0;
  int intWorkTileHeight=0;

  int intThis_X_SINGLE_TILE=-1;

  int intLastTile_X_NEXT_TILE=-1;

  bool boolFound=false;

  bool blnCarriage=false;


  if (blnJustOneLoop==true)
  {

  int intTileYRelCam=0;
  int intArrStartAt=(inCameraY/5)-12;

  if (intArrStartAt<0) {intArrStartAt=0;}

  // Window of 164 entries, pulled back by 9 when it passes the array's last index.
  this.mintAIGetLeftOrRightValid_ArrEndAt=(intArrStartAt+164);
  if (this.mintAIGetLeftOrRightValid_ArrEndAt>inTiles.GetUpperBound(0))
  {
  this.mintAIGetLeftOrRightValid_ArrEndAt-=9;
  }

  for (int i=intArrStartAt; i<=this.mintAIGetLeftOrRightValid_ArrEndAt; i++)
  {

      intTileYRelCam=inTiles[i].getPropY()-inCameraY;

    if (intTileYRelCam>=-80 && intTileYRelCam<=lu.gcnstIntWindowHeight)
    {
            //CheckTileHere
            intWorkTileY=inTiles[i].getPropY();
            intWorkTileY-=Math.Abs(intPos);
            intWorkTileHeight=intWorkTileY+80;

            if (intPlayerTop>=intWorkTileY && intPlayerBot<=intWorkTileHeight)
            {
                //Within Range For Consideration


								blnCarriage=this.fnIsCarriageWay(inTiles, i);

                outIsCarriage=blnCarriage;


            // Left search: keep scanning matching tiles until a drivable one gives an X, then
            // stop.
            if (inLeft==true)
            {
              boolFound=true;

							if (fnTileIsDrivableOn(inTiles[i].getType())==true)
              {
                if (intThis_X_SINGLE_TILE==-1)
                {
                  intThis_X_SINGLE_TILE=inTiles[i].getPropX();
                }
              }

              if (intThis_X_SINGLE_TILE==-1 || boolFound==false)
              {
                continue;
              }
              break;

            }
            else
            {
              //Right

							if (this.fnTileIsDrivableOn(inTiles[i].getType())==false)
              {
                  // Right search: same edge rule as fnGetAI_X_RoadEdges, but the carriageway flag
                  // is re-read starting one entry past the boundary.
                  int intPrevArrPtr=i-1;
                  if (intPrevArrPtr<0) {intPrevArrPtr=0;}

                  if (this.fnTileIsDrivableOn(inTiles[intPrevArrPtr].getType())==true)
                  {
                    if (intLastTile_X_NEXT_TILE==-1)
                    {
                      boolFound=true;
                      blnCarriage=this.fnIsCarriageWay(inTiles, i+1);
											intLastTile_X_NEXT_TILE=inTiles[intPrevArrPtr].getPropX() + 10;
                    }
                  }
              }

              if (intLastTile_X_NEXT_TILE != -1)
              {
                if (boolFound==true)
                {
							  		break;
                }
              }

              //Right End

            }

            }


    }

  }

  }

  if (blnJustOneLoop==true)
  {

    if (inLeft==true)
    {


      // With no carriageway the found edge is returned as is, including -1 if nothing matched.
      if (blnCarriage==false)
      {
        opVal=intThis_X_SINGLE_TILE;
      }
      else
      {

        int intSide=0;

        if (inGameState==clsConfig.cnstIntStateLevelRUNNING) //gamestate level is running AI is adjusting
        {
          if (inPLY_XCoord<=120)
          {
            intSide=0;
          }
          else
          {
            intSide=1;
          }
        }
        else
        {
                intSide=rand.Next(2);// Random 0=Left,1=Right
        }

        if (intSide==0)
        {
          opVal=intThis_X_SINGLE_TILE;
        }
        else
        {
          // Example: left edge 38 on the right-hand side becomes 198.
          opVal=intThis_X_SINGLE_TILE + 160;
        }

      }

      }
      else
      {

      //Right

      if (blnCarriage==false)
      {
          opVal=intLastTile_X_NEXT_TILE;
      }
      else
      {

        int intSide=0;

        if (inGameState==clsConfig.cnstIntStateLevelRUNNING) //gamestate level is running AI is adjusting
        {

          if (inPLY_XCoord<=120)
          {
            intSide=0;
          }
          else
          {
            intSide=1;
          }



        }
        else
        {
                intSide=rand.Next(2);// Random 0=Left,1=Right
        }


        if (intSide==0)
        {
          opVal=intLastTile_X_NEXT_TILE;
        }
        else
        {
          opVal=intLastTile_X_NEXT_TILE + 160;
        }

      }
      //Right End
      }


		}

		// The caller adds its own offsets; moveEntityPLY, for example, adds 15 to the right edge.
		return opVal;

	}

  /// <summary>
  /// Probes the tiles under a box spanning X+3 to X+43 and Y to Y+40 and returns the matching
  /// tile's type, or -1. For a moving player near a road edge it returns 99 instead, as two checks
  /// below decide. The result is stored as the current tile, and inOutRealTile gets the raw type
  /// before any 99 override. When called for a computer car it records the probe point in the
  /// look-ahead fields.
  /// </summary>
  private int fnIsColliding(int inPlayerX, int inPlayerY, int inCameraY, clsTile[] inTiles, int inWorldObject, ref int inOutRealTile, bool inCalledByNPC)
  {

    int opVal=-1;

      int intTilePosX=inPlayerX + 3;
      int intTilePosWidth=intTilePosX+40;
      int intTilePosY=inPlayerY;
      int intTilePosHeight=intTilePosY+40;

      int intPos=Math.Abs(inCameraY);

      int workTilePosX=0;
      int workTilePosY=0;
      int workTilePosWidth=0;
      int workTilePosHeight=0;



      int intTileYRelCam=0;
      // Same window as fnGetAI_X_RoadEdges: starting 6 entries before camera Y divided by 5,
      // spanning 158 entries.
      int intArrStartAt=(inCameraY/5)-6;

      if (intArrStartAt<0) {intArrStartAt=0;}

      this.mintIsCollidingArrEndAt=(intArrStartAt+158);
      if (this.mintIsCollidingArrEndAt>inTiles.GetUpperBound(0))
      {
      this.mintIsCollidingArrEndAt-=9;
      }

      for (int i=intArrStartAt; i<=this.mintIsCollidingArrEndAt; i++)
      {

          intTileYRelCam=inTiles[i].getPropY()-inCameraY;

        // This probe looks 60 pixels further below the window than the edge scanners do.
        if (intTileYRelCam>=-80 && intTileYRelCam<=lu.gcnstIntWindowHeight + 60)
        {
                workTilePosX=inTiles[i].getPropX();

                //CheckTileHere
                workTilePosY=inTiles[i].getPropY();
                workTilePosY-=Math.Abs(intPos);
                workTilePosWidth=workTilePosX+80;
                workTilePosHeight=workTilePosY+80;

                // The box must fit within the tile's 80-pixel height and lie strictly inside its
                // width (left edge greater, right edge not greater).
                if (intTilePosY>=workTilePosY && intTilePosHeight<=workTilePosHeight)
                {
                    //Within Range For Consideration

                    if (intTilePosX>workTilePosX && intTilePosWidth <=workTilePosWidth)
                    {
                        opVal=inTiles[i].getType();
                        if (inCalledByNPC==true)
                        {
                            mintPropAIXLookAhead=intTilePosX;
                            mintPropAIYLookAhead=intTilePosY;
                        }
                        inOutRealTile=opVal;
                    }

                    // On a drivable tile with the box in its right part (car X within 65 pixels of
                    // the tile's right edge), the next array entry's type is used instead.
                    if (this.fnTileIsDrivableOn(opVal)==true && intTilePosWidth <=workTilePosWidth)
                    {

                      int intTilePosXHope=workTilePosWidth-65;

                      if (intTilePosX >= intTilePosXHope )
                      {
                      opVal=inTiles[i+1].getType();
                      inOutRealTile=opVal;

                        if (inWorldObject==clsConfig.cnstIntWET_PLAYER)
                        {
                              if (Math.Abs(getYVel())>0)
                              {
                                  // Moving player whose centre (X+30) is over the first 20 pixels
                                  // of the next tile: if the entry before is drivable and the next
                                  // one is not, return 99.
                                  if (intTilePosX+30 >=inTiles[i+1].getPropX() && intTilePosX+30 <=inTiles[i+1].getPropX()+20)
                                  {

                                      int intTileBelow=inTiles[i-1].getType();
                                      int intTileAhead=inTiles[i+1].getType();

                                      if (fnTileIsDrivableOn(intTileBelow)==true && this.fnTileIsDrivableOn(intTileAhead)==false)
                                      {
                                          opVal=99;
                                          break;
                                      }

                                   }
                              }
                        }


                      }

                    }

                    // Second edge check: a moving player on a non-drivable tile, with X 25 to 40
                    // pixels into it and a drivable next entry, also gets 99.
                    if (opVal!=-1)
                    {
                        if (inWorldObject==clsConfig.cnstIntWET_PLAYER)
                        {
                                if (Math.Abs(getYVel())>0)
                                {

                                    if (this.fnTileIsDrivableOn(opVal)==false )
                                    {

                                    int intHigh=inTiles[i].getPropX() + 40;
                                    int intLow=inTiles[i].getPropX() + 25;

                                        if (intTilePosX<=intHigh && intTilePosX >=intLow)
                                        {

                                            int intBelow=inTiles[i+1].getType();

                                            if (this.fnTileIsDrivableOn(intBelow)==true)
                                            {
                                                opVal=99;
                                                break;
                                            }
                                        }

                                    }
                                }
                        }
                    }


                }



        }


      // Stops at the first tile that produced a type.
      if (opVal!=-1)
      {
      break;
      }


      }


      // Stored even when -1, so a car over no matching tile has no current tile.
      this.mintPropCurrentTile=opVal;

      return opVal;


  }

  /// <summary>
  /// Runs the per-frame update for this car's entity type; each branch uses only part of the
  /// arguments.
  /// </summary>
  public void moveEntity(SoundBank inSB, int inGameState, clsCamera inCam, clsTile[] inTiles, int inPlayerYVel, int inPlayerState, int inAI_Y, int inPlyX, int inAI_Y2, int inPlyY, ref clsGameState inGS, levelUtils inLU, int inAI_Y3)
  {
    switch (mintPropWorldEntityType)
    {
      case clsConfig.cnstIntWET_NPC:

        moveEntityAI(inSB, inGameState, inPlayerYVel, inPlayerState, inTiles, inCam, inPlyX, inPlyY, ref inGS, inLU);
        //AI Car Compute Stuff
      break;

      case clsConfig.cnstIntWET_PLAYER:


      //VEH DATA
      moveEntityPLY(inSB, inGameState, inCam, inTiles, inAI_Y, inAI_Y2, inAI_Y3);
      break;


    }
  }

  /// <summary>
  /// Moves the player sideways, sets state and headlight from the probed tile, and drives the skid,
  /// ice, engine and passing-car sounds. inAI_Y, inAI_Y2 and inAI_Y3 are screen Ys of computer
  /// cars, tested against the band near the player's row.
  /// </summary>
  private void moveEntityPLY(    SoundBank inSB, int inGameState, clsCamera inCam, clsTile[] inTiles, int inAI_Y, int inAI_Y2, int inAI_Y3)
  {

    bool boolPropActual=true;


    // While crashed, the car is steered to a point 15 pixels right of the road's right edge, or 40
    // pixels left of that when it would pass the level width, moving 4 pixels per frame.
    if (this.getState()==clsConfig.cnstIntStateCrashed)
    {
      if (mintPropXNewPos==-1)
      {

        bool outCarriage=false;
        // Right-edge search (inLeft false) at the car's current position; the car's own X decides
        // the carriageway side.
        mintPropXNewPos=this.fnGetAI_X_LeftOrRightValid(this.getX(), this.getY(), inCam.getYOffSet(), inTiles, false, true, ref outCarriage, inGameState, this.getX());

        mintPropXNewPos+=15;

        if (mintPropXNewPos>=lu.gcnstIntLevelWidth)
        {
          mintPropXNewPos-=40;
        }

      }



       	// The target is cleared only when X matches it exactly; a new one is searched on the next
       	// crashed frame.
       	if (this.getX()!=mintPropXNewPos)
       	{
       		if (this.getX()<mintPropXNewPos)
       		{
         		mintPropX+=4;
         	}
        	else
        	{
        		mintPropX-=4;
        	}

       	}
       	else
       	{
       		mintPropXNewPos=-1;
       	}

    }
    else
    {

            // Together with the step below, normal sideways motion is XVel plus XVel/3 with
            // integer division: 2 moves 2, 3 moves 4, -3 moves -4.
            mintPropX+=this.getXVel()/3; //Note /3 Constant Needed Because Of Mathematical/Image Logical Breakup
            mintPropXNewPos=-1;
    }

      if (boolPropActual==true)
      {
        mintPropX+=this.getXVel();

        // Clamp to the level, leaving room for the car's 40-pixel width, and kill sideways
        // velocity at the wall.
        if (mintPropX<0)
        {
          setXVel(0);
          mintPropX=0;
        }
        else if (mintPropX>lu.gcnstIntLevelWidth-40)
        {
          setXVel(0);
          mintPropX=lu.gcnstIntLevelWidth-40;
        }

      }

      // Engine sounds run only while the level is running or won and the car is not crashed;
      // otherwise killSound silences them.
      bool boolColl=true;

      if (inGameState!=clsConfig.cnstIntStateLevelRUNNING && inGameState!=clsConfig.cnstIntStateLevelWINNER)
      {
        boolColl=false;
      }


      if (this.getState()==clsConfig.cnstIntStateCrashed)
      {
        boolColl=false;
      }

      int intRealTile=0;

      int intRealTile2=0;
      // Tile from the previous frame, compared with this frame's probe to detect a tile change.
      intRealTile2=this.getCurrentTile();

      // Probes at the car's screen row with the camera's Y offset; this updates the current tile
      // read below.
      int intRealTile3=this.fnIsColliding(this.getX(), this.mintPropYRelCAM, inCam.getYOffSet(), inTiles, clsConfig.cnstIntWET_PLAYER, ref intRealTile, false);



      int intAbsType=Math.Abs(this.getCurrentTile());

            // Derives the state from the tile: Road and Tunnel give Normal, Ice gives Ice, the
            // four listed types give Skid, anything else gives Normal. A crashed car keeps its
            // state, since only handleInput ends a crash.
            switch (intAbsType)
			{
             	case structTileTypes.cnstInt2Road:

                if (this.getState()!=clsConfig.cnstIntStateCrashed)
                {
		 			this.setState(clsConfig.cnstIntStateNormal);
   				}
		 	    break;

            	case structTileTypes.cnstInt11Tunnel:

                if (this.getState()!=clsConfig.cnstIntStateCrashed)
                {
 					this.setState(clsConfig.cnstIntStateNormal);
    			}
		 		break;

            	case structTileTypes.cnstInt12Ice:
                if (this.getState()!=clsConfig.cnstIntStateCrashed)
                {
					this.setState(clsConfig.cnstIntStateIce);
				}
  				break;

			//Skid Case;
			//Note No Break Intentionally Between Skid Cases;

            case structTileTypes.cnstInt96WarnStageFork:
            // The four labels share one body.
            case structTileTypes.cnstInt97GrantTime:
            case structTileTypes.cnstInt98Open:
            case structTileTypes.cnstInt99Close:
            	//Skid Case;
                if (this.getState()!=clsConfig.cnstIntStateCrashed)
                {
				this.setState(clsConfig.cnstIntStateSkid);
				}
            	break;

//===============================================================

            default:

                if (this.getState()!=clsConfig.cnstIntStateCrashed)
                {
                    this.setState(clsConfig.cnstIntStateNormal);
                }

            	break;
			}//End of Switch

    int intIntTile=Math.Abs(this.getCurrentTile());





			// Tunnel tile types turn the player's headlight on and a computer car's off; Road and
			// Ice turn it off.
			switch (intIntTile)
            {



            	case structTileTypes.cnstInt2Road:

            		this.setHeadLight(false);

            		break;


            	case structTileTypes.cnstInt11Tunnel:
	            	switch (this.getWorldEntityType())
					{
		            	case clsConfig.cnstIntWET_PLAYER:
		            	    this.setHeadLight(true);
		            		break;
		            	case clsConfig.cnstIntWET_NPC:
		            	    this.setHeadLight(false);
		            		break;
		            }
            	break;



            	case structTileTypes.cnstInt10TunnelWall:

          	    	switch (this.getWorldEntityType())
				    {
		            	case clsConfig.cnstIntWET_PLAYER:
		            	    this.setHeadLight(true);
		            		break;
		            	case clsConfig.cnstIntWET_NPC:
		            	    this.setHeadLight(false);
		            		break;
		            }

            	break;



				case structTileTypes.cnstInt18TunnelRoad:

					switch (this.getWorldEntityType())
				    {
		            	case clsConfig.cnstIntWET_PLAYER:
		            	    this.setHeadLight(true);
		            		break;
		            	case clsConfig.cnstIntWET_NPC:
		            	    this.setHeadLight(false);
		            		break;
		            }

            	break;



            	case structTileTypes.cnstInt12Ice:

					this.setHeadLight(false);

				break;

				// Default falls back to the raw tile from fnIsColliding, so a 99 edge result over
				// a tunnel still keeps the headlight on.
				default:

				if (intRealTile == structTileTypes.cnstInt11Tunnel || intRealTile == structTileTypes.cnstInt10TunnelWall || intRealTile == structTileTypes.cnstInt18TunnelRoad )
				{
				    this.setHeadLight(true);
				}
				else
				{
				    this.setHeadLight(false);
				}

				break;

        }


//======================================================================================
// SOUNDS STUFF
//======================================================================================

if (this.getState()==clsConfig.cnstIntStateSkid)
{//Sound for skidding
//=================================================================================
    if (mCueSKID==null)
    {
     // Starts the skid loop, and restarts it each time it finishes while the skid lasts.
     mCueSKID = inSB.GetCue("skid");
     mCueSKID.Play();

    }
    else
    {
        if (!mCueSKID.IsPlaying)
        {
            mCueSKID = inSB.GetCue("skid");
            mCueSKID.Play();
        }
    }

    //===============================================================================

}

else
{
  // Leaving the skid stops the cue but keeps the reference; the next skid fetches a fresh cue
  // because the old one is not playing.
  if (mCueSKID!=null)
  {
    if (mCueSKID.IsPlaying==true)
    {
     mCueSKID.Stop(AudioStopOptions.Immediate);
    }
  }
}



if (this.getState()==clsConfig.cnstIntStateIce)
{
//Sound for ice
//=================================================================================
    if (mCueICE==null)
    {
     // Same restart and stop pattern as the skid sound, using the "gravelv2" cue for the Ice
     // state.
     mCueICE = inSB.GetCue("gravelv2");
     mCueICE.Play();

    }
    else
    {
        if (!mCueICE.IsPlaying)
        {
            mCueICE = inSB.GetCue("gravelv2");
            mCueICE.Play();
        }
    }

    //===============================================================================

}

else
{
  if (mCueICE!=null)
  {
    if (mCueICE.IsPlaying==true)
    {
     mCueICE.Stop(AudioStopOptions.Immediate);
    }
  }
}



        //CAR ENGINE SFX
if (boolColl==true)
{

	int soundIndex=0;
	// Speed picks the engine cue slot; this relies on |Y velocity| staying within 0..20, the 21
	// slots.
	soundIndex=Math.Abs(mintPropYVel);


	switch (soundIndex)
    {

	    // Speeds 0 and 1 share the "01" cue, or "01e" on the two tunnel types tested.
	    case 00:
	    case 01:

    		// A tile change stops every engine cue so the tunnel or open-road variant is fetched
    		// again.
    		if (intRealTile3 != intRealTile2)
        	{
          		this.resetCueButIn();
        	}

			// Only the current speed's slot survives, so a change from 5 to 6 stops "05" and
			// starts "06".
			resetCueButIn(marrCues, soundIndex);

        	// A cue is fetched only when the slot is empty; while the speed stays the same, the
        	// existing cue is left alone.
        	if (marrCues[soundIndex]==null)
        	{
              if (this.getCurrentTile()==structTileTypes.cnstInt11Tunnel || this.getCurrentTile()==structTileTypes.cnstInt10TunnelWall)
              {
              	marrCues[soundIndex]=inSB.GetCue("01e");
              }
              else
              {
                marrCues[soundIndex]=inSB.GetCue("01");
              }
            marrCues[soundIndex].Play();
  	  }

  		break;


    	default:

    		// Other speeds use the same reset sequence as 0 and 1.
    		if (intRealTile3 != intRealTile2)
        	{
          		this.resetCueButIn();
    		}


		resetCueButIn(marrCues, soundIndex);

	    string			strSndIndex="";

		// Below 10 the name is zero-padded to two digits: speed 5 gives "05", or "05e" on the
		// tunnel types.
		if (soundIndex<10)
		{
			if (this.getCurrentTile()==structTileTypes.cnstInt11Tunnel || this.getCurrentTile()==structTileTypes.cnstInt10TunnelWall)
			{
				strSndIndex=soundIndex.ToString("0#") + "e";
			}
			else
			{
				strSndIndex=soundIndex.ToString("0#");
			}
		}
		else
		{
			if (this.getCurrentTile()==structTileTypes.cnstInt11Tunnel || this.getCurrentTile()==structTileTypes.cnstInt10TunnelWall)
			{

              // From 10 up the digits are used as they are: speed 12 gives "12" or "12e".
              strSndIndex=soundIndex.ToString("##") + "e";
        	}
        	else
        	{
              	strSndIndex=soundIndex.ToString("##");
			}
		}

        	if (marrCues[soundIndex]==null)
        	{
              	marrCues[soundIndex]=inSB.GetCue(strSndIndex);
            	marrCues[soundIndex].Play();


        	}




		break;
    }//End of select case indexOfSRate;
	}
	else
	{
    	// Crashed, or outside the running and won states, all engine sound stops.
    	killSound();
	}




// ABOVE - SOUNDMATRIX

//================================================================================



		if (Math.Abs(mintPropYVel)>=15)
		{

			// At speed 15 or more, with sound active, a computer car with screen Y between 615 and
			// 700 triggers the passing sound once until every car leaves that band.
			if (boolColl==true)
			{

			if (inAI_Y>=615 && inAI_Y <=700 || inAI_Y2>=615 && inAI_Y2 <=700 || inAI_Y3>=615 && inAI_Y3 <=700)
			{

				// The latch resets only when no car is in the band, so a car that stays near the
				// player plays the sound once.
				if (this.mblnPropAITrigENG==false)
				{



				this.mblnPropAITrigENG=true;



					// A new "othrcar1" cue starts only when none is playing.
					if (mCueAI==null)
					{
					mCueAI = inSB.GetCue("othrcar1");
					mCueAI.Play();
					}
					else
					{
					if (mCueAI.IsPlaying==false)
					{
					mCueAI = inSB.GetCue("othrcar1");
					mCueAI.Play();
					}
					}

				}


          	}
		  	else
		  	{
    		 	this.mblnPropAITrigENG=false;
         	}

			}
		}




  }

  /// <summary>
  /// Returns the first road X after an AI check; see the look-ahead fields.
  /// </summary>
  public int getAIXLookAhead()
  {
    return mintPropAIXLookAhead;
  }

  public int getAIYLookAhead()
  {
    return mintPropAIYLookAhead;
  }

    /// <summary>
    /// Colour index 0..3 from the last respawn.
    /// </summary>
    public int getAINewSkin()
    {
        return mintPropAINewSkin;
    }


    /// <summary>
    /// 0 for the left edge, 1 for the right, from the last respawn.
    /// </summary>
    public int getAINewXCoord()
    {
        return mintPropAINewXLeftOrRight;
    }


    public int getAINewRndYVel()
    {
        return mintPropAINewRndNPC_YVel;
    }

    public int getMaxSpeed()
    {
        return mintPropMaxSpeed;
    }

    /// <summary>
    /// Stored as a positive magnitude; fnNPC_BRAIN compares it with |Y velocity|.
    /// </summary>
    public void setMaxSpeed(int inNewMax)
    {
        mintPropMaxSpeed=Math.Abs(inNewMax);
        mintPropAINewRndNPC_YVel=mintPropMaxSpeed;
    }


    /// <summary>
    /// Tiles a car may drive on: Road, Tunnel, Ice, both chequered-flag types, GrantTime and Close.
    /// The sign is ignored, so a negative type counts the same as its positive one. Every other
    /// type, including WarnStageFork and Open, is not drivable.
    /// </summary>
    private bool fnTileIsDrivableOn(int inTile)
        {
            bool opVal=false;

            switch (Math.Abs(inTile))
            {
                case structTileTypes.cnstInt2Road:
                    opVal=true;
                    break;
                case structTileTypes.cnstInt11Tunnel:
                    opVal=true;
                    break;
                case structTileTypes.cnstInt12Ice:
                    opVal=true;
                    break;
                case structTileTypes.cnstInt19CheqFlag:
                    opVal=true;
                    break;
                case structTileTypes.cnstInt95CheqFlagEnd:
                    opVal=true;
                    break;
                case structTileTypes.cnstInt97GrantTime:
                    opVal=true;
                    break;
                case structTileTypes.cnstInt99Close:
                    opVal=true;
                    break;

            }


            return opVal;
        }


    /// <summary>
    /// Swaps the computer car's two frames for the colour pair matching 0..3 and records the skin
    /// index; any other value leaves the sprites unchanged.
    /// </summary>
    private void fnSetNewColourByNumber(int inID)
        {

        if (mblnWorking==false)
        {

            switch (Math.Abs(inID))
            {
                case 0:
                mblnWorking=true;
                mPropSpriteF1=mPropSpriteBlueUP;
                mPropSpriteF2=mPropSpriteBlueDOWN;
                mintPropAINewSkin=0;
                break;

                case 1:
                mblnWorking=true;
                mPropSpriteF1=mPropSpriteYellowUP;
                mPropSpriteF2=mPropSpriteYellowDOWN;
                mintPropAINewSkin=1;
                break;

                case 2:
                mblnWorking=true;
                mPropSpriteF1=mPropSpriteGreenUP;
                mPropSpriteF2=mPropSpriteGreenDOWN;
                mintPropAINewSkin=2;
                break;

                case 3:
                mblnWorking=true;
                mPropSpriteF1=mPropSpritePurpleUP;
                mPropSpriteF2=mPropSpritePurpleDOWN;
                mintPropAINewSkin=3;
                break;

            }

                mblnWorking=false;
            }
        }

    /// <summary>
    /// Reports whether the six array entries starting at inArrPtr contain a drivable run, then a
    /// non-drivable one, then drivable again, meaning two roads side by side. Example: road, road,
    /// wall, road gives true at the fourth entry; six road entries give false.
    /// </summary>
    private bool fnIsCarriageWay(clsTile[] inTiles, int inArrPtr)
    {
        bool opVal=false;

        bool blnOnRdTile=false;
        bool blnHasPassed=false;
        bool blnOnRdTile2=false;

        for (int i=0; i<=inTiles.GetUpperBound(0); i++)
        {
            // The loop starts at 0 but acts only inside the six-entry window, and breaks at its
            // end or as soon as the pattern is found.
            if (i>=inArrPtr && i<=inArrPtr+5)
            {

                //Stage1
                    if (blnOnRdTile==false && this.fnTileIsDrivableOn(inTiles[i].getType())==true)
                    {
                        blnOnRdTile=true;
                    }


                    if (blnOnRdTile==true)
                    {

                        if (blnHasPassed==false)
                        {
                            // Stage 1 notes the first drivable entry, then the first gap after it.
                            if (fnTileIsDrivableOn(inTiles[i].getType())==false)
                            {
                                blnHasPassed=true;
                            }
                        }

                    }

                    //Stage2

                    if (blnOnRdTile==true)
                    {
                        if (blnHasPassed==true)
                        {
                            // A drivable entry after the gap completes the pattern.
                            if (fnTileIsDrivableOn(inTiles[i].getType())==true)
                            {
                                blnOnRdTile2=true;
                            }
                    	}
                    }

                    //Stage3
                    if (blnOnRdTile==true)
                    {
                        if (blnOnRdTile2==true)
                        {
                            opVal=true;
                        }
                    }

            }

            if ((opVal==true) || (i>=inArrPtr+5)) {break;}


        }


        return opVal;

    }


    /// <summary>
    /// Speed control for a computer car. The helper threshold is 20 minus the maximum (6 for a
    /// maximum of 14). When the player is slow (speed 8 or less), the car accelerates only while at
    /// or under that threshold. Otherwise it accelerates to its maximum. It then backs off one step
    /// when it is at least 5 faster than the player and at or above the threshold. Example: player
    /// at 9, maximum 14: it accelerates to 14, the gap of 5 drops it to 13, and it repeats each
    /// frame.
    /// </summary>
    private void fnNPC_BRAIN(int inPlayerYVelocity, bool inNewAI)
    {

        int intMaxSpeed=20-Math.Abs(this.mintPropMaxSpeed);

        if (Math.Abs(inPlayerYVelocity)<=8)
        {

            // Example: player at 4, maximum 14: the car speeds up until it passes 6, settling at
            // 7, which is within 5 of the player.
            if (Math.Abs(this.mintPropYVel)<=intMaxSpeed && Math.Abs(this.mintPropYVel) < this.mintPropMaxSpeed)
            {
                this.mintPropYVel-=this.mintPropAcceleration;
            }

        }
        else
        {

        if (Math.Abs(this.mintPropYVel)<this.mintPropMaxSpeed)
        {
            this.mintPropYVel-=this.mintPropAcceleration;
        }


    }

    if (Math.Abs(this.mintPropYVel)>Math.Abs(inPlayerYVelocity))
    {
        int intDiff=Math.Abs(this.mintPropYVel)-Math.Abs(inPlayerYVelocity);

        //AI.Y_VEL > PLY.Y_VEL

        if (intDiff>=5)
        {
            if (Math.Abs(this.mintPropYVel)>=intMaxSpeed)
            {
                this.mintPropYVel+=this.mintPropAcceleration;
            }
        }


    }

}

    #region NPC/AI STUFF

    /// <summary>
    /// Starts a crash for the player only: not for other entity types, not if already crashed, and
    /// only while the level is running. On success it passes -100 to setScore, sets Crashed and
    /// plays "explode" unless it is already playing. Returns whether a crash was started.
    /// </summary>
    public bool go_Crashing(int inGameState, int inEntityType, SoundBank inSB, clsGameState inScore)
    {
      bool opVal=true;

    switch (inEntityType)
    {
      case clsConfig.cnstIntWET_NPC:
        opVal=false;
      break;

      case clsConfig.cnstIntWET_PLAYER:

      break;

      default:
      opVal=false;
      break;
    }

    if (opVal==true)
    {
      if (this.getState()==clsConfig.cnstIntStateCrashed)
      {
        opVal=false;
      }
    }

    if (opVal==true)
    {
      if (inGameState!=clsConfig.cnstIntStateLevelRUNNING)
      {
        opVal=false;
      }
    }


    if (opVal==true)
    {
          inScore.setScore(-100);
          this.setState(clsConfig.cnstIntStateCrashed);

        if (mCrash == null)
        {
			mCrash = inSB.GetCue("explode");
			mCrash.Play();
      	}
        else
        {

        	if (!mCrash.IsPlaying)
        	{
            	mCrash = inSB.GetCue("explode");
            	mCrash.Play();
        	}
       }
      }





    return opVal;
  }


    /// <summary>
    /// Box overlap test between two cars using full 30x40 boxes; boxes that only touch edges do not
    /// collide. Example: cars with X 24 apart and the same Y collide here but not in fnIsCollided.
    /// </summary>
    public bool fnIsCollidedAI(int inEnmX, int inEnmY, int inPlyX, int inPlyY)
		{

			int sx1,sx2,sy1,sy2,dy1,dy2,dx1,dx2;

         	int npcSizeX=30;
         	int npcSizeY=40;
         	int modX=0;
         	int modY=0;

			// Both offsets are 0 for the full-size box; they centre a smaller box inside the 30x40
			// car.
			modX=(30-npcSizeX)/2;
			modY=(40-npcSizeY)/2;

			//Target

			sx1=inPlyX+modX;
			sx2=sx1+npcSizeX;
			sy1=inPlyY+modY;
			sy2=sy1+npcSizeY;
            //Target
            //NPC

	  		dx1=inEnmX+modX;
			dx2=dx1+npcSizeX;
			dy1=inEnmY+modY;
			dy2=dy1+npcSizeY;
            //NPC


            if (sy2<=dy1) return false;
            if (sy1>=dy2) return false;
            if (sx2<=dx1) return false;
            if (sx1>=dx2) return false;

		return true;
		}


	/// <summary>
	/// Same overlap test with smaller 24x32 boxes, centred in the car by offsets of 3 and 4, so
	/// only closer contact counts.
	/// </summary>
	public bool fnIsCollided(int inEnmX, int inEnmY, int inPlyX, int inPlyY)
		{

			int sx1,sx2,sy1,sy2,dy1,dy2,dx1,dx2;

         	int npcSizeX=24;
         	int npcSizeY=32;
         	int modX=0;
         	int modY=0;

			modX=(30-npcSizeX)/2;
			modY=(40-npcSizeY)/2;

			//Target

			sx1=inPlyX+modX;
			sx2=sx1+npcSizeX;
			sy1=inPlyY+modY;
			sy2=sy1+npcSizeY;
            //Target
            //NPC

	  		dx1=inEnmX+modX;
			dx2=dx1+npcSizeX;
			dy1=inEnmY+modY;
			dy2=dy1+npcSizeY;
            //NPC


            if (sy2<=dy1) return false;
            if (sy1>=dy2) return false;
            if (sx2<=dx1) return false;
            if (sx1>=dx2) return false;

		return true;
		}

    /// <summary>
    /// Per-frame update for a computer car. The car is frozen during level init. After it wraps off
    /// screen it respawns with a new side, speed and colour, speed is set by fnNPC_BRAIN, and it
    /// moves relative to the player's speed, wrapping at -40 and 800. At the configured check rate
    /// it looks ahead, steers toward the road and sets its headlight. It also counts a pass when
    /// the player gets ahead.
    /// </summary>
    private void moveEntityAI(SoundBank inSB, int inGameState, int inPlayerYVel, int inPlayerState, clsTile[] inTiles, clsCamera inCam, int inPlyX, int inPlyY, ref clsGameState inCLS_GS, levelUtils inLU)
    {
        bool boolPropActual=true;

        if (inGameState==clsConfig.cnstIntStateLevelINIT)
        {
            boolPropActual=false;
            //Locked in place at start of race.
        }


        if (boolPropActual==true)
        {

            // A stopped car gets a maximum of 14, which also becomes its chosen speed.
            if (this.getYVel()==0)
            {
            	setMaxSpeed(14);
        	}


            if (mblnPropAIChanged==true)
            {
                mblnPropAIIsPASS_COUNTED=false;

                int intColor=rand.Next(4);

                if (inGameState==clsConfig.cnstIntStateLevelRUNNING)
                {


                // While running, a crashed car, a skidding player or a player at no more than the
                // crash speed plus 3 respawns on the left edge; otherwise the side is random.
                if (mintPropState==clsConfig.cnstIntStateCrashed || (inPlayerState==clsConfig.cnstIntStateSkid) || Math.Abs(inPlayerYVel)<=(inLU.gClsConfig.getPLYCrashSpeed()+3))
                {
                    this.mintPropAINewXLeftOrRight=0;
                }
                else
                {
                    this.mintPropAINewXLeftOrRight=rand.Next(2);// Random 0=Left,1=Right
                }

                }
                else
                {
                    this.mintPropAINewXLeftOrRight=rand.Next(2);// Random 0=Left,1=Right
                }

                mblnPropAIChanged=false;
                // When random AI speed is enabled in the config, a non-slave car gets a maximum of
                // 14, 15 or 16.
                if (inLU.gClsConfig.getAIRandomSpeed() == 1 && this.mblnPropAIIsSlave==false)
                {
                    mintPropAINewRndNPC_YVel=rand.Next(3);

                    if (mintPropAINewRndNPC_YVel==0)
                    {
                        mintPropAINewRndNPC_YVel=14;

                    }
                                else if (mintPropAINewRndNPC_YVel==1)
                    {
                        mintPropAINewRndNPC_YVel=15;

                    }
                                else if (mintPropAINewRndNPC_YVel==2)
                    {
                        mintPropAINewRndNPC_YVel=16;
                    }


                    this.mintPropMaxSpeed=mintPropAINewRndNPC_YVel;
                }

                bool dummyCheck=false;

                // The respawn scan uses the car's Y limited to the window, since a wrapped car may
                // sit above or below it.
                int intOnScreenY=mintPropY;

                if (intOnScreenY<0)
                {
                    intOnScreenY=0;
                }

                if (intOnScreenY>lu.gcnstIntWindowHeight)
                {
                    intOnScreenY=lu.gcnstIntWindowHeight;
                }

                if (this.mintPropAINewXLeftOrRight==0)
                {
                    // Left respawn: X becomes the left road edge, and the car drifts right at 1
                    // pixel per frame.
                    this.mintPropX=fnGetAI_X_LeftOrRightValid(this.mintPropX, intOnScreenY, inCam.getYOffSet(), inTiles, true, false, ref dummyCheck, inGameState, inPlyX);
                    this.mintPropXVel=1;
                }
                else if (this.mintPropAINewXLeftOrRight==1)
                {
                    // Right respawn: X becomes the right road edge (last drivable tile X plus 10),
                    // drifting left.
                    this.mintPropX=fnGetAI_X_LeftOrRightValid(this.mintPropX, intOnScreenY, inCam.getYOffSet(), inTiles, false, false, ref dummyCheck, inGameState, inPlyX);
                    this.mintPropXVel=-1;
                }


					if (this.getX()<150)
					{
						this.mblnPropAIChanged=false;
					}

            	// The dark sprite shows until the next AI check sets the headlight from the tile
            	// ahead.
            	mblnPropAIIsHeadlightOn=true;
            	this.fnSetNewColourByNumber(intColor);
            	//Random colourchange also

                mblnPropAIChanged=false;

                // The respawn frame runs the speed logic twice, once here and once below.
                fnNPC_BRAIN(inPlayerYVel, true);

            }



            fnNPC_BRAIN(inPlayerYVel, false);

            // A move that would take X outside 0..280 is undone.
            mintPropX+=mintPropXVel;

            if (mintPropX<0 || mintPropX >280)
            {
                mintPropX-=mintPropXVel;
            }


            // Y moves by the difference in speeds. Example: car at -14 and player at -18 gives Y
            // -= (14-18), so the car slides down the screen by 4 as the player overtakes.
            if (inPlayerYVel ==0)
            {
                mintPropY+=this.mintPropYVel-Math.Abs(inPlayerYVel);
            }

            if (inPlayerYVel <0)
            {
                mintPropY-=Math.Abs(this.mintPropYVel)-Math.Abs(inPlayerYVel);
            }

            if (inPlayerYVel >0)
            {
                mintPropY+=Math.Abs(this.mintPropYVel)-Math.Abs(inPlayerYVel);
            }

            //this uses old position, or sets negative location to wrap out of sight

            if (mintPropY!=0)
            {
                // Off the top by 40 or more, the car re-enters near the bottom: -45 becomes 755.
                if (mintPropY<=-40)
                {
                    mblnPropAIChanged=true;
                    mintPropY=800-Math.Abs(mintPropY);
                }
                else if (mintPropY>=800)
                {
                    // At 800 or below, the formula gives -(800-Y): 805 becomes 5. Either wrap
                    // flags the car for respawn.
                    mblnPropAIChanged=true;
                    mintPropY=-(800-Math.Abs(mintPropY));
                }
            }


            // Look-ahead runs once every configured number of calls, since the counter is reset
            // here and incremented after.
            if (this.mintPropAICheck==inLU.gClsConfig.getAICheckStateRate())
            {




            	// Probe point lies the configured number of pixels above the car.
            	int intLookAheadY=mintPropY - (Math.Abs(inLU.gClsConfig.getAILookAheadYpx()));

                int intLookAheadX=this.mintPropX;


                int dummy=0;

                // The type ahead decides the headlight below; the call also records the probe
                // position, which is overwritten just after.
                int intColT=this.fnIsColliding(intLookAheadX, intLookAheadY, inCam.getYOffSet(), inTiles, clsConfig.cnstIntWET_NPC, ref dummy, true);
                //fnIsColliding also sets the AILookAheadX/Y properties of this NPC.

                bool blnIsCarriageWay=false;
                int intRoadFirstX=0;
                int intRoadLastX=0;

                this.fnGetAI_X_RoadEdges(intLookAheadX, intLookAheadY, inCam.getYOffSet(), inTiles, ref blnIsCarriageWay, ref intRoadFirstX, ref intRoadLastX, inGameState, inPlyX);

                this.setAIIsCarriageWay(blnIsCarriageWay);

                // The look-ahead fields now report the road edges found by the scan.
                this.mintPropAIXLookAhead=intRoadFirstX;
                this.mintPropAIYLookAhead=intRoadLastX;

                // On a carriageway, fixed lanes replace the scan: 198..252 when X is past 160,
                // otherwise 38..98.
                if (blnIsCarriageWay==true)
                {
                  if (mintPropX>160)
                  {
                    intRoadFirstX=198;
                    intRoadLastX=252;
                    this.mintPropAIXLookAhead=intRoadFirstX;
                    this.mintPropAIYLookAhead=intRoadLastX;
                  }
                  else
                  {
                    intRoadFirstX=38;
                    intRoadLastX=98;
                    this.mintPropAIXLookAhead=intRoadFirstX;
                    this.mintPropAIYLookAhead=intRoadLastX;

                  }
                }

                int intRoadWidth=Math.Abs(intRoadLastX-intRoadFirstX);



                // Inside the road, and with the checkpoint count below 2, steering is adjusted;
                // outside the road the car is steered back in.
                if (mintPropX>intRoadFirstX && mintPropX<intRoadLastX && inLU.getCHKPointCnt()<2)
                {


                  // On a 50-pixel road or a carriageway, with the car at Y 40 or below on screen,
                  // sideways motion stops once the car comes within 6 pixels of either edge.
                  // Example: edges 38 and 98 with X 42 stop it.
                  if ((intRoadWidth==50 || blnIsCarriageWay==true) && mintPropY>=40)
                  {
                          intRoadWidth=50;
                          int intABS_Diff_Left=mintPropX-intRoadFirstX;
                          int intABS_Diff_Right=intRoadLastX-mintPropX;
                          bool blnStopSteer=true;

                          if (intABS_Diff_Left>6 && intABS_Diff_Right>6) {blnStopSteer=false;}

                          if (blnStopSteer==true)
                          {
                            this.mintPropXVel=0;
                          }
                  }
                  else if (this.mintPropXVel==0)
                  {
                    // A car that has stopped steering elsewhere in the road picks a random drift
                    // direction.
                    int intRndDir=rand.Next(2);

                    if ((intRndDir==0))
                    {
                      this.mintPropXVel=1;
                    }
                    else
                    {
                      this.mintPropXVel=-1;
                    }
                  }


                }
                else if (mintPropX<intRoadFirstX)
                {
                    // Left of the road: config value 0 sets the rightward velocity at once;
                    // otherwise it rises one step per check until it reaches 1.
                    if (inLU.gClsConfig.getAISmoothSteer()==0) //Lie Completely Sharp
                    {
                        this.setXVel(1);
                    }
                    else //Be a bit smoother
                    {
                      if (this.getXVel()<1)
                      {
                      this.mintPropXVel++;
                      }
                    }
                }
                else if (mintPropX>intRoadLastX)
                {
                      // Right of the road: the mirror image, steering left.
                      if (inLU.gClsConfig.getAISmoothSteer()==0) //Lie Completely Sharp
                      {
                        this.setXVel(-1);
                      }
                      else //Be a bit smoother
                      {
                          if (this.getXVel()>-1)
				 				        {
			                    this.mintPropXVel--;
                          }
                      }
                }


                    // Headlights on for the three tunnel types ahead, otherwise off.
                    int intHeadlightTile=Math.Abs(intColT);

                switch (intHeadlightTile)
            		{
                		case structTileTypes.cnstInt11Tunnel:
                    		mblnPropAIIsHeadlightOn=true;
                    		break;
                 		case structTileTypes.cnstInt10TunnelWall:
                    		mblnPropAIIsHeadlightOn=true;
                    		break;
            			case structTileTypes.cnstInt18TunnelRoad:
							mblnPropAIIsHeadlightOn=true;
							break;
						default:
    	        	        mblnPropAIIsHeadlightOn=false;
		                    break;
                }


		mintPropAICheck=0;


            }
            mintPropAICheck++;


            // The pass counts once per respawn when the level is running, the player's Y is more
            // than 20 above the car's, and the player is faster than 5.
            if (inGameState==clsConfig.cnstIntStateLevelRUNNING && mblnPropAIIsPASS_COUNTED==false && inPlyY<(mintPropY-20) && Math.Abs(inPlayerYVel)>5)
            {
                mblnPropAIIsPASS_COUNTED=true;
                inCLS_GS.incrementPLY_PassCount();
                // The score increase goes through levelUtils' game state, while the pass count
                // goes through the ref argument.
                inLU.gclsGameState.setScore(100);
                  	if (mCueSimpleSignal == null)
      	            {
                        mCueSimpleSignal = inSB.GetCue("signal");
                        mCueSimpleSignal.Play();

      	            }
      	            else
      	            {
      	                if (mCueSimpleSignal.IsPlaying == false)
      	                {
                            mCueSimpleSignal = inSB.GetCue("signal");
                            mCueSimpleSignal.Play();
      	                }
      	            }

            }

        }

    }

#endregion
}
}
