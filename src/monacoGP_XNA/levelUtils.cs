/*
 * Loads and holds every level, sprite, font and vehicle asset for the racing game, then draws the
 * scrolling road, the vehicles, the top score panel and the route minimap each frame. loadFiles
 * must run first: it reads six level text files, normalizes them, sizes and fills one tile array
 * per level, builds the camera from each level's height, and loads the sprite sets, map images,
 * controller icons, five vehicles and a 100-slot queue. setSpriteSetByLevel chooses which sprite
 * set gArrSprite points at, and goRoad then draws a caller-supplied tile array with that set while
 * moving the camera by the given Y velocity. goRoad ends by calling goMAP for the minimap and goUI
 * for the score readouts. The public fields are shared state that the rest of the game reads and
 * writes.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Net;

namespace monacoGP_XNA
{
    /// <summary>
    /// Holds shared game state as public fields. In this class most of them are set only by
    /// loadFiles, and gArrSprite is also repointed by setSpriteSetByLevel, so reading the tiles,
    /// sprites, vehicles, camera or fonts before a successful load finds them null.
    /// </summary>
    public class levelUtils
    {
        /// <summary>
        /// Screen size in pixels. The height bounds which tile rows goRoad draws, and it is
        /// subtracted from each level's pixel height to get the camera drive areas.
        /// </summary>
        public int gcnstIntWindowWidth = 1280;
        public int gcnstIntWindowHeight = 720;

        //...from onUpdate LVL Routines
        public int gcnstIntLevelWidth = 320;
        public int gcnstIntLevelHeight = 720;
        public int gcnstIntLevelStartX = 426;
        public int gcnstIntLevelStartY = 0; // IMPORTANT NOTE: THIS IS UPSIDE DOWN. Hope not to confuse eh!

        //...global non-constant declarations
        public int gintTilesPerRow = 8; //...ie worked by(taking width) / 40

        /// <summary>
        /// Current game state code. goRoad compares it with the menu, playing, paused and game-over
        /// states to decide which vehicles to draw, which minimap path to request and whether the
        /// top line blinks.
        /// </summary>
        public int gintGameState = structGameState.cnstIntFadeWhite; //...[not started]

        public int gintAIGlobalYVel = 0;

        /// <summary>
        /// goMAP and goUI read the high score, time, score, pass count and path taken from this
        /// object. The clsGameState passed into goRoad is only forwarded to goMAP.
        /// </summary>
        public clsGameState gclsGameState = new clsGameState();
        /// <summary>
        /// loadFiles calls loadConfig on this with the same ContentManager, before the level text
        /// is checked.
        /// </summary>
        public clsConfig gClsConfig = new clsConfig();

        public mathUtils gClsMathUtils = new mathUtils();

        /// <summary>
        /// Every tile, panel and map sprite in this class is drawn through drawSpriteByCopy on this
        /// helper.
        /// </summary>
        public clsGraphicsUtils gClsGPU = new clsGraphicsUtils();

        /// <summary>
        /// Fonts loaded at the end of loadFiles. goRoad and goUI draw all of the panel text with
        /// gsfLed.
        /// </summary>
        public SpriteFont gsfArial;
        public SpriteFont gsfArialSM;
        public SpriteFont gsfArialBOLD;
        public SpriteFont gsfLed;

        /// <summary>
        /// gArrTiles and gArrTiles0 are two separately filled copies of level 0, and gArrTiles1 to
        /// gArrTiles5 hold the extended levels. Each array has rows times gintTilesPerRow slots,
        /// filled in the order the codes appear in the text.
        /// </summary>
        public clsTile[] gArrTiles;
        public clsTile[] gArrTiles0;
        public clsTile[] gArrTiles1;
        public clsTile[] gArrTiles2;
        public clsTile[] gArrTiles3;
        public clsTile[] gArrTiles4;
        public clsTile[] gArrTiles5;

        /// <summary>
        /// gArrSprite is the set that goRoad draws from. Indexes 1 to 19 match tile codes, and slot
        /// 0 is never filled. gArrSprite0 to gArrSprite5 are the per-level sets that
        /// setSpriteSetByLevel points it at.
        /// </summary>
        public clsSprite[] gArrSprite;
        public clsSprite[] gArrSprite0;
        public clsSprite[] gArrSprite1;
        public clsSprite[] gArrSprite2;
        public clsSprite[] gArrSprite3;
        public clsSprite[] gArrSprite4;
        public clsSprite[] gArrSprite5;

        /// <summary>
        /// Minimap images: a background, the core route, a fail image and one image per known
        /// branch route, chosen in goMAP from the path taken.
        /// </summary>
        public clsSprite gSprite_MAP_BG;

        public clsSprite gSprite_MAP_00;

        public clsSprite gSprite_MAP_99;

        public clsSprite gSprite_MAP_0001;
        public clsSprite gSprite_MAP_0002;

        public clsSprite gSprite_MAP_000103;
        public clsSprite gSprite_MAP_000104;

        public clsSprite gSprite_MAP_000204;
        public clsSprite gSprite_MAP_000205;

        /// <summary>
        /// Top LED panel image. goRoad draws it before the panel text so the numbers appear over
        /// it.
        /// </summary>
        private clsSprite mSpriteUITop;
        private clsSprite mSpriteUITopOverlay;
        /// <summary>
        /// mSprite98 and mSprite99 receive the open and funnel warning images in loadFiles.
        /// </summary>
        public clsSprite mSprite97;
        public clsSprite mSprite98;
        public clsSprite mSprite99;

        /// <summary>
        /// Five vehicles: index 0 is the player and 1 to 4 are AI cars, all set up in loadFiles.
        /// </summary>
        public clsVehicle[] gArrVehicle;

        /// <summary>
        /// Splash logo and main menu images. They are loaded here and are not drawn by this class.
        /// </summary>
        public clsSprite gSpriteSPLASH;
        public clsSprite gSpriteSPLASH_MGP;

        /// <summary>
        /// Controller button icons, loaded from the xboxIcons content folder.
        /// </summary>
        public clsSprite gSpriteXBOX_A;
        public clsSprite gSpriteXBOX_B;
        public clsSprite gSpriteXBOX_X;
        public clsSprite gSpriteXBOX_START;
        public clsSprite gSpriteXBOX_SELECT;
        public clsSprite gSpriteXBOX_DPAD;
        public clsSprite gSpriteXBOX_lThumbL;
        public clsSprite gSpriteXBOX_lThumbR;
        public clsSprite gSpriteXBOX_TRIG_L;
        public clsSprite gSpriteXBOX_TRIG_R;

        /// <summary>
        /// 100 slots that goRoad fills with the index and type of overlay tiles as it draws them.
        /// Each request goes into the first slot whose isUsed returns false.
        /// </summary>
        public clsQueue[] gArrQueue;

        /// <summary>
        /// Built in loadFiles with a fixed X of 480, the window size and the drive area of each of
        /// the six levels. goRoad reads its X and Y offsets and advances the Y offset.
        /// </summary>
        public clsCamera gClsCamera;

        //...local private declarations
        private int mintArrEndAt;
        /// <summary>
        /// Frame counters for the two blink effects. Each one counts up to 15 and then resets to
        /// -15, and its text is shown only while the counter is zero or more.
        /// </summary>
        private int mintGENERIC_UI_TopFlash;
        private int mintGENERIC_UI_TimeFlash;
        /// <summary>
        /// True when the game is not in trial mode. Only setIsLicensed sets it, and it is false
        /// until that is called.
        /// </summary>
        private bool mblnIsLicensed;
        /// <summary>
        /// 1-based controller choice that getPlayerIndex turns into a PlayerIndex.
        /// </summary>
        private int mintPlayerIndexSEL = 1;
        /// <summary>
        /// Checkpoint count. This class only stores and returns it.
        /// </summary>
        private int mintCHKPOINT_CNT;

        //=========================================================================
        public PlayerIndex getPlayerIndex()
        {
            // Maps the stored selection 1 to 4 onto PlayerIndex. Zero, negatives and values above
            // 4 fall back to player one, so setPlayerIndex(7) still yields PlayerIndex.One.
            if (mintPlayerIndexSEL == 1)
            {
                return PlayerIndex.One;
            }
            else if (mintPlayerIndexSEL == 2)
            {
                return PlayerIndex.Two;
            }
            else if (mintPlayerIndexSEL == 3)
            {
                return PlayerIndex.Three;
            }
            else if (mintPlayerIndexSEL == 4)
            {
                return PlayerIndex.Four;
            }
            else
            {
                return PlayerIndex.One;
            }
        }
        //=========================================================================
        public void setCHKPointCnt(int inVal)
        {
            // Stores the value as given, with no range check.
            this.mintCHKPOINT_CNT = inVal;
        }
        //=========================================================================
        public int getCHKPointCnt()
        {
            return this.mintCHKPOINT_CNT;
        }
        //=========================================================================
        public void setPlayerIndex(int inNewINDEX)
        {
            // Accepts any int; getPlayerIndex handles values outside 1 to 4.
            this.mintPlayerIndexSEL = inNewINDEX;
        }

        public bool getIsLicensed()
        {
            return this.mblnIsLicensed;
        }

        public void setIsLicensed(bool inIsTrialMode)
        {
            // Takes the trial-mode flag and stores its opposite: true gives unlicensed and false
            // gives licensed.
            if (inIsTrialMode == true)
            {
                this.mblnIsLicensed = false;
            }
            else
            {
                this.mblnIsLicensed = true;
            }
        }
        //=========================================================================
        public bool loadFiles(ContentManager cm, Game gm, GraphicsDevice inGD)
        {
            // Steps run in this order: read the six level files and the config, reject empty text,
            // normalize, size the tile arrays, parse the tiles and build the camera, then load
            // sprites, map images, icons, vehicles, fonts and the queue. Everything from the
            // sprites on is loaded only while blnRetval is still true.
            bool blnRetval = true;
            string strLevel0 = "";
            string strLevel1 = "";
            string strLevel2 = "";

            string strLevel3 = "";
            string strLevel4 = "";
            string strLevel5 = "";

            //...load xml files for road construction - both core and extended levels
            strLevel0 = cm.Load<string>("01.xml");
            strLevel1 = cm.Load<string>("extLevels\\\\01\\\\01.xml");
            strLevel2 = cm.Load<string>("extLevels\\\\02\\\\02.xml");

            strLevel3 = cm.Load<string>("extLevels\\\\03\\\\03.xml");
            strLevel4 = cm.Load<string>("extLevels\\\\04\\\\04.xml");
            strLevel5 = cm.Load<string>("extLevels\\\\05\\\\05.xml");

            //...load game config file
            this.gClsConfig.loadConfig(cm);

            // Any empty level string marks the load as failed. The else-if chain stops at the
            // first empty one.
            if (strLevel0.Length == 0)
            {
                blnRetval = false;
            }
            else if (strLevel1.Length == 0)
            {
                blnRetval = false;
            }
            else if (strLevel2.Length == 0)
            {
                blnRetval = false;
            }
            else if (strLevel3.Length == 0)
            {
                blnRetval = false;
            }
            else if (strLevel4.Length == 0)
            {
                blnRetval = false;
            }
            else if (strLevel5.Length == 0)
            {
                blnRetval = false;
            }

            // Normalization runs only when all six level strings have text.
            if (blnRetval == true)
            {
                //...filter out whitespace, etc
                strLevel0 = strLevel0.Replace(" ", "");
                // Order matters here. Spaces are removed before newlines become spaces, so
                // afterwards each single space marks a row break and commas separate the codes
                // within a row. Lower-casing and Trim then drop case and outer spaces. For
                // example, "01, 02" then a newline then "03, 04" becomes "01,02 03,04".
                strLevel0 = strLevel0.ToLower();
                strLevel0 = strLevel0.Replace("\n", " ");
                strLevel0 = strLevel0.Trim();

                strLevel1 = strLevel1.Replace(" ", "");
                strLevel1 = strLevel1.ToLower();
                strLevel1 = strLevel1.Replace("\n", " ");
                strLevel1 = strLevel1.Trim();

                strLevel2 = strLevel2.Replace(" ", "");
                strLevel2 = strLevel2.ToLower();
                strLevel2 = strLevel2.Replace("\n", " ");
                strLevel2 = strLevel2.Trim();

                strLevel3 = strLevel3.Replace(" ", "");
                strLevel3 = strLevel3.ToLower();
                strLevel3 = strLevel3.Replace("\n", " ");
                strLevel3 = strLevel3.Trim();

                strLevel4 = strLevel4.Replace(" ", "");
                strLevel4 = strLevel4.ToLower();
                strLevel4 = strLevel4.Replace("\n", " ");
                strLevel4 = strLevel4.Trim();

                strLevel5 = strLevel5.Replace(" ", "");
                strLevel5 = strLevel5.ToLower();
                strLevel5 = strLevel5.Replace("\n", " ");
                strLevel5 = strLevel5.Trim();
            }

            //...determine total size
            int intTotalRows0 = -99;
            // The -99 values are only starting values. levelUtilsGetTotalRowsViaLvl overwrites
            // each one just below.
            int intTotalRows1 = -99;
            int intTotalRows2 = -99;

            int intTotalRows3 = -99;
            int intTotalRows4 = -99;
            int intTotalRows5 = -99;

            // Each level's row count times gintTilesPerRow (8) sizes its array, so a 90-row level
            // gets 720 tile slots.
            intTotalRows0 = levelUtilsGetTotalRowsViaLvl(strLevel0);
            this.gArrTiles = new clsTile[intTotalRows0 * this.gintTilesPerRow];
            // gArrTiles and gArrTiles0 are sized and later filled separately from the same level 0
            // text, so they are two distinct arrays.
            this.gArrTiles0 = new clsTile[intTotalRows0 * this.gintTilesPerRow];

            intTotalRows1 = levelUtilsGetTotalRowsViaLvl(strLevel1);
            this.gArrTiles1 = new clsTile[intTotalRows1 * this.gintTilesPerRow];

            intTotalRows2 = levelUtilsGetTotalRowsViaLvl(strLevel2);
            this.gArrTiles2 = new clsTile[intTotalRows2 * this.gintTilesPerRow];

            intTotalRows3 = levelUtilsGetTotalRowsViaLvl(strLevel3);
            this.gArrTiles3 = new clsTile[intTotalRows3 * this.gintTilesPerRow];

            intTotalRows4 = levelUtilsGetTotalRowsViaLvl(strLevel4);
            this.gArrTiles4 = new clsTile[intTotalRows4 * this.gintTilesPerRow];

            intTotalRows5 = levelUtilsGetTotalRowsViaLvl(strLevel5);
            this.gArrTiles5 = new clsTile[intTotalRows5 * this.gintTilesPerRow];

            //...populate tiles arrays
            if (intTotalRows0 <= 0)
            {
                // Tile parsing and camera setup need level 0 to have at least one row. Otherwise
                // this branch leaves blnRetval false, and no sprites, vehicles or fonts are
                // loaded.
                blnRetval = false;
            }
            else
            {
                // Both level 0 arrays are filled from the same normalized text, followed by the
                // extended levels. blnRetval ends up holding the result of the level 5 parse.
                blnRetval = this.loadTiles(strLevel0, ref this.gArrTiles);
                blnRetval = this.loadTiles(strLevel0, ref this.gArrTiles0);
               
                blnRetval = this.loadTiles(strLevel1, ref this.gArrTiles1);
                blnRetval = this.loadTiles(strLevel2, ref this.gArrTiles2);

                blnRetval = this.loadTiles(strLevel3, ref this.gArrTiles3);
                blnRetval = this.loadTiles(strLevel4, ref this.gArrTiles4);
                blnRetval = this.loadTiles(strLevel5, ref this.gArrTiles5);

                //...the following block will setup the camera for viewing - note how drvAreaY is been treated. This drvAreaY
                //   will be used by the camera to deduct from the total offset as the car is driven through the map.
                int intCalcDRVAreaY0 = intTotalRows0 * clsTile.gcnstIntTileWidthHeight - this.gcnstIntWindowHeight;
                // Each drive area is the level's full pixel height (rows times tile size) minus
                // one 720-pixel window. That is the scroll distance until the last row reaches the
                // bottom of the screen, and it is zero or negative for a level no taller than the
                // window.
                int intCalcDRVAreaY1 = intTotalRows1 * clsTile.gcnstIntTileWidthHeight - this.gcnstIntWindowHeight;
                int intCalcDRVAreaY2 = intTotalRows2 * clsTile.gcnstIntTileWidthHeight - this.gcnstIntWindowHeight;

                int intCalcDRVAreaY3 = intTotalRows3 * clsTile.gcnstIntTileWidthHeight - this.gcnstIntWindowHeight;
                int intCalcDRVAreaY4 = intTotalRows4 * clsTile.gcnstIntTileWidthHeight - this.gcnstIntWindowHeight;
                int intCalcDRVAreaY5 = intTotalRows5 * clsTile.gcnstIntTileWidthHeight - this.gcnstIntWindowHeight;

                //...init camera object
                this.gClsCamera = new clsCamera(480, 0,
                                                intCalcDRVAreaY0,
                                                this.gcnstIntWindowWidth,
                                                this.gcnstIntWindowHeight,
                                                intCalcDRVAreaY1,
                                                intCalcDRVAreaY2,
                                                intCalcDRVAreaY3,
                                                intCalcDRVAreaY4,
                                                intCalcDRVAreaY5);

            }

            //...load tile sprites - both core(0) and extended levels
            if (blnRetval == true)
            {
                // Twenty slots, so tile codes 1 to 19 index a set directly; slot 0 is never
                // filled.
                this.gArrSprite = new clsSprite[20];
                // After the loop, gArrSprite0 is set to the very array held in gArrSprite.
                // setSpriteSetByLevel(0) therefore restores these core sprites even after
                // gArrSprite has been pointed at another level's set.
                this.gArrSprite0 = new clsSprite[20];

                this.gArrSprite1 = new clsSprite[20];
                this.gArrSprite2 = new clsSprite[20];

                this.gArrSprite3 = new clsSprite[20];
                this.gArrSprite4 = new clsSprite[20];
                this.gArrSprite5 = new clsSprite[20];

                // For each tile code, the core sprite is loaded by its bare two-digit name and
                // each extended level's sprite by the same name under extLevels and that level's
                // folder.
                for (int i = 1; i <= 19; i++)
                {
                    string strSpriteFile = "";

                    //...generate file name
                    if (i < 10)
                    {
                        // Codes 1 to 9 get a leading zero ("01" to "09") and 10 to 19 print as
                        // they are. This gives the same two-digit form as the tile codes in the
                        // level text.
                        strSpriteFile = i.ToString("0#");
                    }
                    else
                    {
                        strSpriteFile = i.ToString("##");
                    }

                    //...reset ELEMENT to new object
                    this.gArrSprite[i] = new clsSprite();

                    //...init resourses - if possible
                    this.gArrSprite[i].LoadContent(gm.Content, strSpriteFile);

                    this.gArrSprite0[i] = new clsSprite();

                    this.gArrSprite1[i] = new clsSprite();
                    this.gArrSprite2[i] = new clsSprite();

                    this.gArrSprite3[i] = new clsSprite();
                    this.gArrSprite4[i] = new clsSprite();
                    this.gArrSprite5[i] = new clsSprite();

                    this.gArrSprite1[i].LoadContent(gm.Content, "extLevels\\01\\" + strSpriteFile);
                    this.gArrSprite2[i].LoadContent(gm.Content, "extLevels\\02\\" + strSpriteFile);

                    this.gArrSprite3[i].LoadContent(gm.Content, "extLevels\\03\\" + strSpriteFile);
                    this.gArrSprite4[i].LoadContent(gm.Content, "extLevels\\04\\" + strSpriteFile);
                    this.gArrSprite5[i].LoadContent(gm.Content, "extLevels\\05\\" + strSpriteFile);

                }

                //...a copy of the system (core) assets for level 0
                this.gArrSprite0 = this.gArrSprite;

                //...iImage object for map background sprite
                this.gSprite_MAP_BG = new clsSprite();
                // goMAP draws every map image at camera X minus 70 and Y 630, so each route image
                // overlays this background exactly.
                this.gSprite_MAP_BG.LoadContent(gm.Content, "extLevels\\map\\00BG");

                //...iImage object for core map path
                this.gSprite_MAP_00 = new clsSprite();
                //...IN-GAME: this map is visible along the bottom
                this.gSprite_MAP_00.LoadContent(gm.Content, "extLevels\\map\\00");

                //...iImage object for CHKPOINT - FAIL
                this.gSprite_MAP_99 = new clsSprite();
                this.gSprite_MAP_99.LoadContent(gm.Content, "extLevels\\map\\99");

                //...iImage object for core map path, sub paths
                this.gSprite_MAP_0001 = new clsSprite();
                this.gSprite_MAP_0001.LoadContent(gm.Content, "extLevels\\map\\0001");

                this.gSprite_MAP_0002 = new clsSprite();
                this.gSprite_MAP_0002.LoadContent(gm.Content, "extLevels\\map\\0002");

                //...level 01,02 paths
                this.gSprite_MAP_000103 = new clsSprite();
                this.gSprite_MAP_000103.LoadContent(gm.Content, "extLevels\\map\\000103");

                this.gSprite_MAP_000104 = new clsSprite();
                this.gSprite_MAP_000104.LoadContent(gm.Content, "extLevels\\map\\000104");

                //...level 02,02 paths
                this.gSprite_MAP_000204 = new clsSprite();
                this.gSprite_MAP_000204.LoadContent(gm.Content, "extLevels\\map\\000204");

                this.gSprite_MAP_000205 = new clsSprite();
                this.gSprite_MAP_000205.LoadContent(gm.Content, "extLevels\\map\\000205");

                //...init the UI object.
                this.mSpriteUITop = new clsSprite();
                this.mSpriteUITop.LoadContent(gm.Content, "ledPNL");

                //...init the splash logoscreen
                this.gSpriteSPLASH = new clsSprite();
                this.gSpriteSPLASH.LoadContent(gm.Content, "logov3GAME_Quarinex30092006");

                //...init the MAIN MENU object
                this.gSpriteSPLASH_MGP = new clsSprite();
                this.gSpriteSPLASH_MGP.LoadContent(gm.Content, "monaco360");

                //...init the XBOX controller objects
                this.gSpriteXBOX_A = new clsSprite();
                this.gSpriteXBOX_A.LoadContent(gm.Content, "xboxIcons\\a");

                this.gSpriteXBOX_B = new clsSprite();
                this.gSpriteXBOX_B.LoadContent(gm.Content, "xboxIcons\\b");

                this.gSpriteXBOX_X = new clsSprite();
                this.gSpriteXBOX_X.LoadContent(gm.Content, "xboxIcons\\x");

                this.gSpriteXBOX_START = new clsSprite();
                this.gSpriteXBOX_START.LoadContent(gm.Content, "xboxIcons\\start");

                this.gSpriteXBOX_SELECT = new clsSprite();
                this.gSpriteXBOX_SELECT.LoadContent(gm.Content, "xboxIcons\\back");

                this.gSpriteXBOX_lThumbL = new clsSprite();
                this.gSpriteXBOX_lThumbL.LoadContent(gm.Content, "xboxIcons\\lthumbl");

                this.gSpriteXBOX_lThumbR = new clsSprite();
                this.gSpriteXBOX_lThumbR.LoadContent(gm.Content, "xboxIcons\\lthumbr");

                this.gSpriteXBOX_DPAD = new clsSprite();
                this.gSpriteXBOX_DPAD.LoadContent(gm.Content, "xboxIcons\\dpad");

                this.gSpriteXBOX_TRIG_L = new clsSprite();
                this.gSpriteXBOX_TRIG_L.LoadContent(gm.Content, "xboxIcons\\ltrig");

                this.gSpriteXBOX_TRIG_R = new clsSprite();
                this.gSpriteXBOX_TRIG_R.LoadContent(gm.Content, "xboxIcons\\rtrig");

                this.mSprite98 = new clsSprite();
                this.mSprite99 = new clsSprite();
                this.mSprite98.LoadContent(gm.Content, "bmpOBJ_WarnOpen");
                this.mSprite99.LoadContent(gm.Content, "bmpOBJ_WarnFunnel"); 

                //...add car object for drawing into game engine
                this.gArrVehicle = new clsVehicle[5]; //Note the [5] is the membmer of QC cars in the game.
                // The player car. setWETAndImage takes the entity type, the up, down, headlight
                // and dark image names, then the content manager, the game and the graphics
                // device.
                this.gArrVehicle[0] = new clsVehicle();
                this.gArrVehicle[0].setWETAndImage(structEntityType.cnstIntPlayer, //...allow hydro plane effect (to look like sliding around) for pole position
                                                    "bmpImgCarRedUp", //...image up
                                                    "bmpImgCarRedDown", //...image down
                                                    "bmpImgCarHeadLightV2", //...headlights
                                                    "bmpImgCarDark", //...dark-image
                                                    cm, gm, inGD
                                                    );

                // AI cars 1 to 4 share the headlight and dark images and differ only in their up
                // and down colour images.
                this.gArrVehicle[1] = new clsVehicle();
                this.gArrVehicle[1].setWETAndImage(structEntityType.cnstIntAI, //...allow hydro plan effect
                                                    "bmpImgCarYellowUp", //...image up
                                                    "bmpImgCarYellowDown", //...image down
                                                    "bmpImgCarHeadLightV2", //...headlights
                                                    "bmpImgCarDark", //...dark-image
                                                    cm, gm, inGD
                                                   );

                this.gArrVehicle[2] = new clsVehicle();
                this.gArrVehicle[2].setWETAndImage(structEntityType.cnstIntAI, //...allow hydro plan effect
                                                    "bmpImgCarPurpleUp", //...image up
                                                    "bmpImgCarPurpleDown", //...image down
                                                    "bmpImgCarHeadLightV2", //...headlights
                                                    "bmpImgCarDark", //...dark-image
                                                    cm, gm, inGD
                                                   );

                this.gArrVehicle[3] = new clsVehicle();
                this.gArrVehicle[3].setWETAndImage(structEntityType.cnstIntAI, //...allow hydro plan effect
                                                    "bmpImgCarGreenUp", //...image up
                                                    "bmpImgCarGreenDown", //...image down
                                                    "bmpImgCarHeadLightV2", //...headlights
                                                    "bmpImgCarDark",//...dark-image
                                                    cm, gm, inGD
                                                   );

                this.gArrVehicle[4] = new clsVehicle();
                this.gArrVehicle[4].setWETAndImage(structEntityType.cnstIntAI, //...allow hydro plan effect
                                                    "bmpImgCarBlueUp", //...image up
                                                    "bmpImgCarBlueDown", //...image down
                                                    "bmpImgCarHeadLightV2", //...headlights
                                                    "bmpImgCarDark",//...dark-image
                                                    cm, gm, inGD
                                                   );

                //...load fonts
                this.gsfArial = cm.Load<SpriteFont>("arial");
                this.gsfArialSM = cm.Load<SpriteFont>("arialSM");
                this.gsfArialBOLD = cm.Load<SpriteFont>("arialBOLD");
                this.gsfLed = cm.Load<SpriteFont>("led");

                //...AI Specific: Init the ai debug-queue for ticking over the WARN objects.
                this.gArrQueue = new clsQueue[100];
                // Every slot is created up front so goRoad can call isUsed on any of them without
                // a null check.
                for (int x = 0; x <= gArrQueue.GetUpperBound(0); x++)
                {
                    this.gArrQueue[x] = new clsQueue();
                }
            }
            // False when a level was empty, when level 0 had no rows, or when the parse of level 5
            // failed.
            return blnRetval;
        }


        //=========================================================================
        private bool loadTiles(string inXMLInput, ref clsTile[] inTiles)
        {
            // Parses comma- and space-separated tile codes into inTiles, placing them left to
            // right and wrapping to the next row by position. Returns false if any step throws,
            // such as a non-numeric pair or more codes than the array holds. Tiles parsed before a
            // failure stay in place.
            bool blnRetval = true;

            int intX = 0;
            int intY = 0;

            // The loop below never starts a window at the last character, because each window
            // needs two characters.
            int intXMLLen = inXMLInput.Length;

            try
            {
                int intSTRCounter = 0;
                string strCurVal = "";

                // Slides a two-character window over every position, so each code must be exactly
                // two digits. On "01,02 03": "01" is kept, "1," and ",0" are skipped, "02" is
                // kept, "2 " and " 0" are skipped, and "03" is kept.
                for (int x = 0; x < intXMLLen - 1; x++)
                {
                    strCurVal = inXMLInput.Substring(x, 2);

                    // Windows that contain a comma or a space straddle two codes and are skipped.
                    // Three digits in a row would yield two overlapping codes.
                    if ((alphaUtils.countChar(",", strCurVal) <= 0) && (alphaUtils.countChar(" ", strCurVal) <= 0))
                    {
                        // The tile gets its current pixel position and the pair's numeric value,
                        // so "07" becomes type 7.
                        inTiles[intSTRCounter] = new clsTile(intX, intY, Convert.ToInt32(strCurVal));
                        intSTRCounter++;

                        // X moves one tile to the right for each code parsed.
                        intX += clsTile.gcnstIntTileWidthHeight;

                        // 280 is gcnstIntLevelWidth minus 40, the X that goRoad treats as the
                        // right-edge column. Once X passes it, Y moves down one tile and X returns
                        // to 0, so rows wrap by position count rather than at the spaces in the
                        // text.
                        if (intX > 280)
                        {
                            intY += clsTile.gcnstIntTileWidthHeight;
                            intX = 0;
                        }
                    }

                }
            }
            catch (Exception oEx)
            {
                // The exception is written to the console, and parsing stops at the pair that
                // failed.
                Console.Write(oEx);
                blnRetval = false;
            }

            return blnRetval;
        }

        //=========================================================================
        private int levelUtilsGetTotalRowsViaLvl(String inLevelData)
        {
            // Counts rows as the number of spaces plus one. This matches the single space that the
            // normalization in loadFiles leaves between lines, so "01,02 03,04 05,06" gives 3.
            // Empty text returns -1.
            bool blnRetval = true;

            int intRetval = -1;

            if (blnRetval == true && inLevelData.Length == 0)
            {
                blnRetval = false;
            }

            if (blnRetval == true)
            {
                string strToCount = " ";

                // A blank source line becomes an extra space after normalization and adds a row
                // here.
                intRetval = alphaUtils.countChar(strToCount, inLevelData) + 1;
            }

            return intRetval;
        }

        //=========================================================================
        public void setSpriteSetByLevel(int inLevel)
        {
            // Points gArrSprite at the chosen level's sprite array without copying it. Values
            // outside 0 to 5 leave the current set unchanged. goRoad draws with whatever
            // gArrSprite holds at that moment.
            switch (inLevel)
            {
                case 0:
                    this.gArrSprite = this.gArrSprite0;
                    break;

                case 1:
                    this.gArrSprite = this.gArrSprite1;
                    break;

                case 2:
                    this.gArrSprite = this.gArrSprite2;
                    break;

                case 3:
                    this.gArrSprite = this.gArrSprite3;
                    break;

                case 4:
                    this.gArrSprite = this.gArrSprite4;
                    break;

                case 5:
                    this.gArrSprite = this.gArrSprite5;
                    break;
            }
        }

        //=========================================================================
        public void goRoad(clsTile[] inTiles, int inYVel, SpriteBatch inSB, ContentManager inCM, clsGameState inGameState, GraphicsDevice inGD)
        {
            // Draws one frame in this order: scroll the camera, draw the visible tiles with
            // padding copies beyond each edge column, queue overlay tiles, draw the vehicles, top
            // panel, minimap and tunnel strips, then the panel numbers and header. It needs
            // loadFiles to have succeeded and inTiles laid out as loadTiles builds it.
            int intTileType = -1;

            //...roll offset by the cars game yVelocity
            this.gClsCamera.setYOffSet(this.gClsCamera.getYOffSet() + inYVel);

            //...calculate the row at which to start
            int intDBLBufferZone = (((this.gClsCamera.getYOffSet()) / 5) - 6);
            if (intDBLBufferZone < 0)
            {
                intDBLBufferZone = 0;
            }

            // The scan ends 158 tiles after the start, reduced by 9 when that end exceeds the
            // array's lower bound. A start of 74 gives 232, then 223. The loop below can also stop
            // sooner.
            this.mintArrEndAt = intDBLBufferZone + 158;
            if (this.mintArrEndAt > inTiles.GetLowerBound(0))
            {
                this.mintArrEndAt -= 9;
            }

            bool blnIsLeftRow = false;
            bool blnIsRightRow = false;

            for (int intNext = intDBLBufferZone; intNext <= this.mintArrEndAt; intNext++)
            {
                // Screen Y is world Y minus the camera offset. The scan breaks at the first tile
                // whose screen Y is below -80 or above 680 (720 minus 40). Later tiles in the
                // array lie further down, so this ends the pass.
                int intCalcMovingYtoCam = inTiles[intNext].getPropY() - this.gClsCamera.getYOffSet();

                if (intCalcMovingYtoCam < -80 || intCalcMovingYtoCam > this.gcnstIntWindowHeight - 40)
                {
                    break;
                }

                //...determine whether the tile is on the left or right edge of the row
                if (inTiles[intNext].getPropX() == 0)
                {
                    // The edge flags are reset from each tile's X: 0 is the left column and
                    // gcnstIntLevelWidth minus 40 (280) is the right. Only edge tiles get the
                    // extra padding copies.
                    blnIsLeftRow = true;
                    blnIsRightRow = false;
                }
                else if (inTiles[intNext].getPropX() == this.gcnstIntLevelWidth - 40)
                {
                    blnIsLeftRow = false;
                    blnIsRightRow = true;
                }
                else
                {
                    blnIsLeftRow = false;
                    blnIsRightRow = false;
                }

                // Overlay codes 95 to 99 draw plain road, or a chequered flag for 95, in place of
                // their own image, and are queued. Every other code draws its own sprite.
                intTileType = inTiles[intNext].getType();

                switch (intTileType)
                {
                    case structTileTypes.cnstInt96WarnStageFork: // OBJECT - Screen HUD Overlay - ! (normal)
                    case structTileTypes.cnstInt97GrantTime: // OBJECT - Screen HUD Overlay - ! (CRITICAL)
                    case structTileTypes.cnstInt98Open: // OBJECT - Screen HUD Overlay - ! (flipped down)
                    case structTileTypes.cnstInt99Close: // OBJECT - Screen HUD Overlay - ! (CRITICAL)

                        // A left-edge tile also draws copies 80 and 40 pixels further left, and a
                        // right-edge tile copies 40 and 80 pixels further right. This widens the
                        // 320-pixel strip to 480 on screen.
                        int intConvertX = inTiles[intNext].getPropX() + this.gClsCamera.getXOffSet();

                        if (blnIsLeftRow == true && blnIsRightRow == false)
                        {
                            gClsGPU.drawSpriteByCopy(this.gArrSprite[structTileTypes.cnstInt2Road], inSB, intConvertX - 80, inTiles[intNext].getPropY() - this.gClsCamera.getYOffSet());
                            gClsGPU.drawSpriteByCopy(this.gArrSprite[structTileTypes.cnstInt2Road], inSB, intConvertX - 40, inTiles[intNext].getPropY() - this.gClsCamera.getYOffSet());
                        }
                        else if (blnIsLeftRow == false)
                        {
                            if (blnIsRightRow == true)
                            {
                                gClsGPU.drawSpriteByCopy(this.gArrSprite[structTileTypes.cnstInt2Road], inSB, intConvertX + 80, inTiles[intNext].getPropY() - this.gClsCamera.getYOffSet());
                                gClsGPU.drawSpriteByCopy(this.gArrSprite[structTileTypes.cnstInt2Road], inSB, intConvertX + 40, inTiles[intNext].getPropY() - this.gClsCamera.getYOffSet());
                            }
                        }

                        // The copy at the tile's own column is drawn for every overlay tile,
                        // whether or not it sits on an edge.
                        gClsGPU.drawSpriteByCopy(this.gArrSprite[structTileTypes.cnstInt2Road], inSB, intConvertX, inTiles[intNext].getPropY() - this.gClsCamera.getYOffSet());

                        //...put in queue
                        for (int x = 0; x <= gArrQueue.GetUpperBound(0); x++)
                        {
                            // The tile index and type go into the first free slot. If all 100
                            // slots are in use, nothing is queued for this tile.
                            if (this.gArrQueue[x].isUsed() == false)
                            {
                                this.gArrQueue[x].enterRequest(intNext, intTileType, gArrQueue);
                                break;
                            }
                        }

                        break;

                    // The end-of-race code follows the same padding rules with the chequered flag
                    // sprite and is queued like the overlay codes.
                    case structTileTypes.cnstInt95CheqFlagEnd: // OBJECT - Screen HUD Overlay - Exclaimation v2

                        int intConvertX2 = inTiles[intNext].getPropX() + this.gClsCamera.getXOffSet();

                        if (blnIsLeftRow == true && blnIsRightRow == false)
                        {
                            gClsGPU.drawSpriteByCopy(this.gArrSprite[structTileTypes.cnstInt19CheqFlag], inSB, intConvertX2 - 80, inTiles[intNext].getPropY() - this.gClsCamera.getYOffSet());
                            gClsGPU.drawSpriteByCopy(this.gArrSprite[structTileTypes.cnstInt19CheqFlag], inSB, intConvertX2 - 40, inTiles[intNext].getPropY() - this.gClsCamera.getYOffSet());
                        }
                        else if (blnIsLeftRow == false)
                        {
                            if (blnIsRightRow == true)
                            {
                                gClsGPU.drawSpriteByCopy(this.gArrSprite[structTileTypes.cnstInt19CheqFlag], inSB, intConvertX2 + 80, inTiles[intNext].getPropY() - this.gClsCamera.getYOffSet());
                                gClsGPU.drawSpriteByCopy(this.gArrSprite[structTileTypes.cnstInt19CheqFlag], inSB, intConvertX2 + 40, inTiles[intNext].getPropY() - this.gClsCamera.getYOffSet());
                            }
                        }

                        gClsGPU.drawSpriteByCopy(this.gArrSprite[structTileTypes.cnstInt19CheqFlag], inSB, intConvertX2, inTiles[intNext].getPropY() - this.gClsCamera.getYOffSet());

                        //...put in queue
                        for (int z = 0; z <= gArrQueue.GetUpperBound(0); z++)
                        {
                            if (this.gArrQueue[z].isUsed() == false)
                            {
                                this.gArrQueue[z].enterRequest(intNext, intTileType, gArrQueue);
                                break;
                            }
                        }

                        break;

                
                    default:

                        int intConvertX3 = inTiles[intNext].getPropX() + this.gClsCamera.getXOffSet();

                        int intCalcForCurveTypeToConvertToStraight = intTileType;
                        // Bridge rail and support codes 14 to 17 pad the edges with plain water
                        // (code 13), so rails are not repeated beyond the strip. The tile itself
                        // still draws its own sprite below.
                        switch (intCalcForCurveTypeToConvertToStraight)
                        {
                            case structTileTypes.cnstInt14WaterBridgeRailRight:
                                intCalcForCurveTypeToConvertToStraight = structTileTypes.cnstInt13Water;
                                break;

                            case structTileTypes.cnstInt15WaterBridgeRailLeft:
                                intCalcForCurveTypeToConvertToStraight = structTileTypes.cnstInt13Water;
                                break;

                            case structTileTypes.cnstInt16WaterBridgeRailSupportLeft:
                                intCalcForCurveTypeToConvertToStraight = structTileTypes.cnstInt13Water;
                                break;

                            case structTileTypes.cnstInt17WaterBridgeRailSupportRight:
                                intCalcForCurveTypeToConvertToStraight = structTileTypes.cnstInt13Water;
                                break;
                        }


                        if (blnIsLeftRow == true && blnIsRightRow == false)
                        {
                            gClsGPU.drawSpriteByCopy(this.gArrSprite[intCalcForCurveTypeToConvertToStraight], inSB, intConvertX3 - 80, inTiles[intNext].getPropY() - this.gClsCamera.getYOffSet());
                            gClsGPU.drawSpriteByCopy(this.gArrSprite[intCalcForCurveTypeToConvertToStraight], inSB, intConvertX3 - 40, inTiles[intNext].getPropY() - this.gClsCamera.getYOffSet());
                        }
                        else if (blnIsLeftRow == false)
                        {
                            if (blnIsRightRow == true)
                            {
                                gClsGPU.drawSpriteByCopy(this.gArrSprite[intCalcForCurveTypeToConvertToStraight], inSB, intConvertX3 + 80, inTiles[intNext].getPropY() - this.gClsCamera.getYOffSet());
                                gClsGPU.drawSpriteByCopy(this.gArrSprite[intCalcForCurveTypeToConvertToStraight], inSB, intConvertX3 + 40, inTiles[intNext].getPropY() - this.gClsCamera.getYOffSet());
                            }
                        }

                        // The centre copy uses the original type, not the substituted water code.
                        gClsGPU.drawSpriteByCopy(this.gArrSprite[intTileType], inSB, intConvertX3, inTiles[intNext].getPropY() - this.gClsCamera.getYOffSet());
                        break;
                }

                //...conditional player draw, when outside egi GAMEPLAY (ie: no collision detection) always draw (for menu pages etc)
                if (this.gintGameState != structGameState.cnstIntMenu)
                {
                    // Outside the menu, the player car is drawn on each pass of the tile loop. It
                    // passes false where the AI calls below pass the player's headlight state.
                    this.gArrVehicle[0].draw(inSB, this.gClsCamera, false, inGD);
                }

            }

            //...draw up the ai if in the proper game state (NOT going sky-high)
            if (this.gintGameState == structGameState.cnstIntMenu || this.gintGameState == structGameState.cnstIntPlaying || this.gintGameState == structGameState.cnstIntPaused || this.gintGameState == structGameState.cnstIntGameOver)
            {
                // AI cars 1 to 3 are drawn after all tiles, so they appear over the road, and only
                // in the menu, playing, paused and game-over states. Each one is given the
                // player's headlight state.
                this.gArrVehicle[1].draw(inSB, this.gClsCamera, this.gArrVehicle[0].getHeadLight(), inGD);
                this.gArrVehicle[2].draw(inSB, this.gClsCamera, this.gArrVehicle[0].getHeadLight(), inGD);
                this.gArrVehicle[3].draw(inSB, this.gClsCamera, this.gArrVehicle[0].getHeadLight(), inGD);
            }

            //...IMPORTANT: draw car up before the generic ui rule has been applied
            gClsGPU.drawSpriteByCopy(this.mSpriteUITop, inSB, this.gClsCamera.getXOffSet() - 80, 40); // move both -80

            // The minimap asks the game state for its path, passing true in the menu and false
            // otherwise. It is drawn after the top panel, so it appears over it.
            if (this.gintGameState == structGameState.cnstIntMenu)
            {
                this.goMAP(this.gclsGameState.getPropPathTAKEN(true), inSB, inGameState);
            }
            else
            {
                this.goMAP(this.gclsGameState.getPropPathTAKEN(false), inSB, inGameState);
            }

            //...this is where we suppress drawing the rubbish that shows on the left
            for (int intScrollFillerEventX = -80; intScrollFillerEventX <= 320 + 40; intScrollFillerEventX += 40)
            {
                // Tunnel tiles cover the top row (Y 0) and bottom row (Y 680) from X -80 to 360 in
                // 40-pixel steps, 12 tiles each. This spans -80 to 400, matching the padded
                // 480-pixel strip.
                gClsGPU.drawSpriteByCopy(this.gArrSprite[structTileTypes.cnstInt11Tunnel], inSB, intScrollFillerEventX + this.gClsCamera.getXOffSet(), 0);
                //...split up into two item because 0 may just not be enough
                gClsGPU.drawSpriteByCopy(this.gArrSprite[structTileTypes.cnstInt11Tunnel], inSB, intScrollFillerEventX + this.gClsCamera.getXOffSet(), this.gcnstIntWindowHeight - 40);
            }

            //...IN-GAME Top Line - Score out
            if (this.gintGameState != structGameState.cnstIntPlaying || this.gArrVehicle[0].getState() == structEntityTypeVehicleStates.cnstIntCrashing) //...if -3 then dispay nothing when <> arrived
            {
                // Outside play, or while the player is crashing, the top-line numbers blink. The
                // counter shows them for values 0 to 15 and then jumps to -15, giving 16 frames
                // shown and 14 hidden. During normal play they are drawn on every frame.
                this.mintGENERIC_UI_TopFlash++;

                if (this.mintGENERIC_UI_TopFlash >= 0)
                {
                    // goUI draws the best, time, score and pass numbers at camera X plus 20, 141,
                    // 229 and 350, Y 60, under the LED header drawn afterwards.
                    this.goUI(inSB);
                }

                if (this.mintGENERIC_UI_TopFlash == 15)
                {
                    this.mintGENERIC_UI_TopFlash = -15;
                }
            }
            else //...==3 - AKA: arrived
            {
                this.goUI(inSB);
            }

            //...ARIAL BOLD DISPLAY - dark
            //...override shadowing for second row of LED information
            inSB.DrawString(this.gsfLed,
                            "  <|>BEST     TIME    SCORE<|>  PASS",
                            new Vector2(this.gClsCamera.getXOffSet() - 37, 41), 
                            Color.YellowGreen);

            //...ARIAL BOLD DISPLAY - shadow
            //...override shadowing for second row of LED information
            inSB.DrawString(this.gsfLed,
            "  <|>BEST     TIME    SCORE<|>  PASS",
            new Vector2(this.gClsCamera.getXOffSet() - 37, 41), //(page height - string width) / 2
            Color.YellowGreen); //...light grey for shadowing effect

        }

        //=========================================================================
        private void goMAP(int[] inPathTAKEN, SpriteBatch inSB, clsGameState inGameState)
        {
            // Draws the minimap background, then the route image that matches the first three
            // entries of inPathTAKEN, so the array needs at least three entries. -99 marks an
            // entry with no route. A first entry of 0 with the listed second and third values
            // selects a branch image. Any other combination shows the background alone.
            bool blnContinue = true;

            this.gClsGPU.drawSpriteByCopy(this.gSprite_MAP_BG, inSB, this.gClsCamera.getXOffSet() - 70, 630, true, 100);

            if (blnContinue == true)
            {
                int[] intMatch = inPathTAKEN;

                if (intMatch[0] == 0 && intMatch[1] == -99 && intMatch[2] == -99)
                {
                    // Only the core route is drawn while no later branch has been taken.
                    this.gClsGPU.drawSpriteByCopy(this.gSprite_MAP_00, inSB, this.gClsCamera.getXOffSet() - 70, 630);
                }
                else if (intMatch[0] == 0 && intMatch[1] == 1 && intMatch[2] == -99)
                {
                    this.gClsGPU.drawSpriteByCopy(this.gSprite_MAP_0001, inSB, this.gClsCamera.getXOffSet() - 70, 630);
                }
                else if (intMatch[0] == 0 && intMatch[1] == 2 && intMatch[2] == -99)
                {
                    this.gClsGPU.drawSpriteByCopy(this.gSprite_MAP_0002, inSB, this.gClsCamera.getXOffSet() - 70, 630); 
                }
                else if (intMatch[0] == 0 && intMatch[1] == 1 && intMatch[2] == 3)
                {
                    this.gClsGPU.drawSpriteByCopy(this.gSprite_MAP_000103, inSB, this.gClsCamera.getXOffSet() - 70, 630); 
                }
                else if (intMatch[0] == 0 && intMatch[1] == 1 && intMatch[2] == 4)
                {
                    this.gClsGPU.drawSpriteByCopy(this.gSprite_MAP_000104, inSB, this.gClsCamera.getXOffSet() - 70, 630);
                }
                else if (intMatch[0] == 0 && intMatch[1] == 2 && intMatch[2] == 4)
                {
                    this.gClsGPU.drawSpriteByCopy(this.gSprite_MAP_000204, inSB, this.gClsCamera.getXOffSet() - 70, 630);
                }
                else if (intMatch[0] == 0 && intMatch[1] == 2 && intMatch[2] == 5)
                {
                    this.gClsGPU.drawSpriteByCopy(this.gSprite_MAP_000205, inSB, this.gClsCamera.getXOffSet() - 70, 630);
                }
                else if (intMatch[0] == -99 && intMatch[1] == -99 && intMatch[2] == -99)
                {
                    // All three entries at -99 select the checkpoint-fail image.
                    this.gClsGPU.drawSpriteByCopy(this.gSprite_MAP_99, inSB, this.gClsCamera.getXOffSet() - 70, 630);
                }
            }
        }

        //=========================================================================
        private void goUI(SpriteBatch inSB)
        {
            //...BEST
            inSB.DrawString(this.gsfLed,
                            this.gclsGameState.getHighScore().ToString(),
                            new Vector2(this.gClsCamera.getXOffSet() + 20, 60),
                            Color.Yellow);
            //...shadow
            inSB.DrawString(this.gsfLed,
                            this.gclsGameState.getHighScore().ToString(),
                            new Vector2(this.gClsCamera.getXOffSet() + 20, 60),
                            Color.Yellow);

            //...if TIME is < 10 then we want a more dramatic way to let the player know.
            if (this.gclsGameState.getGameTime() <= 10)
            {
                // At ten seconds or less, the time blinks white on its own counter: shown for
                // counter values 0 to 15, then hidden for 14 calls after the reset to -15. goUI
                // runs only on the visible frames of the top-line blink, so in that case this
                // counter advances only on those calls.
                this.mintGENERIC_UI_TimeFlash++;

                if (this.mintGENERIC_UI_TimeFlash >= 0)
                {
                    inSB.DrawString(this.gsfLed,
                                    this.gclsGameState.getGameTime().ToString(),
                                    new Vector2(this.gClsCamera.getXOffSet() + 141, 60),
                                    Color.White); //...dark
                    inSB.DrawString(this.gsfLed,
                                    this.gclsGameState.getGameTime().ToString(),
                                    new Vector2(this.gClsCamera.getXOffSet() + 141, 60),
                                    Color.White); //...shadow
                }
                    
                // At 15 the counter resets to -15, so the next 14 calls fall below zero and the
                // time is hidden.
                if (this.mintGENERIC_UI_TimeFlash == 15)
                {
                    this.mintGENERIC_UI_TimeFlash = -15;
                }
            }
            else
            {
                //...normal output
                inSB.DrawString(this.gsfLed, //GameClock - TIME
                                this.gclsGameState.getGameTime().ToString(),
                                new Vector2(this.gClsCamera.getXOffSet() + 141, 60), //(page height - string width) / 2
                                Color.Yellow); //...dark
                //...shadow
                inSB.DrawString(this.gsfLed,
                                this.gclsGameState.getGameTime().ToString(),
                                new Vector2(this.gClsCamera.getXOffSet() + 141, 61), //(page height - string width) / 2
                                Color.Yellow); //...light grey for shadowing effect
            }

            //...SCORE
            inSB.DrawString(this.gsfLed,
                            this.gclsGameState.getScore().ToString(),
                            new Vector2(this.gClsCamera.getXOffSet() + 229, 60),
                            Color.Yellow);
            //...shadow
            inSB.DrawString(this.gsfLed,
                            this.gclsGameState.getScore().ToString(),
                            new Vector2(this.gClsCamera.getXOffSet() + 229, 60),
                            Color.Yellow);

            //...PASSES
            inSB.DrawString(this.gsfLed,
                            this.gclsGameState.getPLY_PassCount().ToString(),
                            new Vector2(this.gClsCamera.getXOffSet() + 350, 60),
                            Color.Yellow);
            //...shadow
            inSB.DrawString(this.gsfLed,
                            this.gclsGameState.getPLY_PassCount().ToString(),
                            new Vector2(this.gClsCamera.getXOffSet() + 350, 60),
                            Color.Yellow);
        }

    }
}
