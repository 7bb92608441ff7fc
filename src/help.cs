/*
 * Turns a numeric armour ID into a drawable armour piece, and holds the integer IDs used for
 * blocks, items, weapons, armour, particles and screens. A caller passes an ID constant to
 * GenericArmour.reallocateArmour. Its switch copies that piece's description and textures from
 * static fields on Armour, then derives pivot points and a frame width from the texture sizes. The
 * source rectangle is then sized to the whole texture. Those static textures must already be
 * loaded, because several cases read their Width and Height straight away.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace New_World_Creation
{
    #region GENERIC ARMOUR CLASS

    /// <summary>
    /// One armour object that is re-skinned in place by reallocateArmour. Every field it writes
    /// (reference, defence, description, texture, appendage data, frameWidth, sourceRect) comes
    /// from the Armour base, so state persists from one call to the next.
    /// </summary>
    public class GenericArmour : Armour
    {
        /// <summary>
        /// Adds nothing to base construction; the appearance fields are only filled in when
        /// reallocateArmour is called.
        /// </summary>
        public GenericArmour()
            : base()
        {

        }

        /// <summary>
        /// Switches on Reference to pick the piece's textures and drawing geometry. Only fields
        /// named in the matching case change, so reusing one object for different IDs can keep
        /// appendage values from an earlier piece.
        /// </summary>
        public void reallocateArmour(int Reference)
        {
            // Stored before the switch, so the ID is recorded even when no case matches it.
            reference = Reference;

            // Reset on every call. No case assigns it again, so every piece this method sets up
            // has defence 0.
            defence = 0;
            // Only the IDs listed below have cases. Others, such as baseHeadWoman, baseTorsoChild
            // or headAmour1, fall through with no match and change nothing but reference and
            // defence.
            switch (Reference)
            {
                #region BASIC ARMOUR

                //BASE HEAD
                case ID.baseHeadMan:
                    // Head cases set neither an appendage nor frameWidth, so both keep whatever
                    // the previous call left.
                    description = "None";
                    // Textures come from static fields on Armour. If a static is null here, the
                    // bounds step below is skipped rather than failing.
                    texture = Armour.baseHeadMan;
                    break;
                //BASE TORSO
                case ID.baseTorso:
                    // The base torso is the only piece that also gets an explicit
                    // appendageSourceRect.
                    description = "None";
                    texture = Armour.baseTorso;
                    // The torso's arm is a separate appendage texture, so it can be rotated apart
                    // from the body.
                    appendageTexture = Armour.baseArm;
                    // Covers the whole arm texture. Other cases leave appendageSourceRect as it
                    // was, including the cosmetic torsos.
                    appendageSourceRect = new Rectangle(0, 0, appendageTexture.Width, appendageTexture.Height);
                    // Pivot at the top centre of the arm. For a 12x28 arm this gives (6, 0). The
                    // halving is integer division done before the Vector2 is built, so a
                    // 13-pixel-wide arm also gives 6.
                    appendageRotationVect = new Vector2(appendageTexture.Width / 2, 0);
                    // The frame is the full texture width, so each texture is treated as a single
                    // frame.
                    frameWidth = texture.Width;
                    break;
                //BASE PELVIS
                case ID.basePelvis:
                    // The base pelvis sets an appendage but no appendageSourceRect, so that
                    // rectangle keeps its earlier value.
                    description = "None";
                    texture = Armour.basePelvis;
                    // The pelvis borrows the base boots texture as its appendage.
                    appendageTexture = Armour.baseBoots;
                    // The pivot is a quarter across and a fifth down. A 20x25 boots texture gives
                    // (5, 5). Integer division truncates, so a width of 22 also yields 5.
                    appendageRotationVect = new Vector2(appendageTexture.Width / 4, appendageTexture.Height / 5);
                    frameWidth = texture.Width;
                    break;
                //BASE BOOTS
                case ID.baseBoots:
                    description = "None";
                    // The boots texture is both the main texture and the appendage.
                    texture = Armour.baseBoots;
                    appendageTexture = Armour.baseBoots;
                    // Centred pivot: a 16x10 boots texture gives (8, 5).
                    appendageRotationVect = new Vector2(appendageTexture.Width / 2, appendageTexture.Height / 2);
                    frameWidth = texture.Width;
                    break;
                #endregion

                #region COSMETIC ARMOUR

                //PROSPECTOR SET
                case ID.setCosmeticHat1:
                    // Cosmetic hats behave like the base head: a description and a texture, with
                    // no appendage or frame width.
                    description = "Prospector Hat";
                    texture = Armour.setCosmeticHat1;
                    break;
                // Each cosmetic torso pairs with the arm texture of the same set number, with the
                // same top-centre pivot as the base torso.
                case ID.setCosmeticTorso1:
                    description = "Prospector Shirt";
                    texture = Armour.setCosmeticTorso1;
                    appendageTexture = Armour.setCosmeticArm1;
                    appendageRotationVect = new Vector2(appendageTexture.Width / 2, 0);
                    frameWidth = texture.Width;
                    break;
                // Unlike basePelvis, cosmetic pelvis cases set no appendage texture or pivot, so
                // those keep their previous values.
                case ID.setCosmeticPelvis1:
                    description = "Prospector Jeans";
                    texture = Armour.setCosmeticPelvis1;
                    frameWidth = texture.Width;
                    break;
                // Cosmetic boots follow the base boots pattern: the same texture is used for the
                // appendage, with a centred pivot.
                case ID.setCosmeticBoots1:
                    description = "Prospector Boots";
                    texture = Armour.setCosmeticBoots1;
                    appendageTexture = Armour.setCosmeticBoots1;
                    appendageRotationVect = new Vector2(appendageTexture.Width / 2, appendageTexture.Height / 2);
                    frameWidth = texture.Width;
                    break;

                //KNIGHT'S ARMOUR SET
                case ID.setCosmeticHat2:
                    // Set 2 follows the same four-piece layout as set 1: hat, torso with arm,
                    // pelvis and boots.
                    description = "Knight's Helmet";
                    texture = Armour.setCosmeticHat2;
                    break;
                case ID.setCosmeticTorso2:
                    description = "Knight's Breast Plate";
                    texture = Armour.setCosmeticTorso2;
                    appendageTexture = Armour.setCosmeticArm2;
                    appendageRotationVect = new Vector2(appendageTexture.Width / 2, 0);
                    frameWidth = texture.Width;
                    break;
                case ID.setCosmeticPelvis2:
                    description = "Knight's Groin Plate";
                    texture = Armour.setCosmeticPelvis2;
                    frameWidth = texture.Width;
                    break;
                case ID.setCosmeticBoots2:
                    description = "Knight's Boots";
                    texture = Armour.setCosmeticBoots2;
                    appendageTexture = Armour.setCosmeticBoots2;
                    appendageRotationVect = new Vector2(appendageTexture.Width / 2, appendageTexture.Height / 2);
                    frameWidth = texture.Width;
                    break;

                //CONTEMPORARY ARMOUR SET
                case ID.setCosmeticHat3:
                    // Set 3 mirrors the earlier sets, differing only in description text and
                    // texture fields.
                    description = "Contemporary Hat";
                    texture = Armour.setCosmeticHat3;
                    break;
                case ID.setCosmeticTorso3:
                    description = "Contemporary Top";
                    texture = Armour.setCosmeticTorso3;
                    appendageTexture = Armour.setCosmeticArm3;
                    appendageRotationVect = new Vector2(appendageTexture.Width / 2, 0);
                    frameWidth = texture.Width;
                    break;
                case ID.setCosmeticPelvis3:
                    description = "Contemporary Trousers";
                    texture = Armour.setCosmeticPelvis3;
                    frameWidth = texture.Width;
                    break;
                case ID.setCosmeticBoots3:
                    description = "Contemporary Boots";
                    texture = Armour.setCosmeticBoots3;
                    appendageTexture = Armour.setCosmeticBoots3;
                    appendageRotationVect = new Vector2(appendageTexture.Width / 2, appendageTexture.Height / 2);
                    frameWidth = texture.Width;
                    break;

                //Futuristic ARMOUR SET
                case ID.setCosmeticHat4:
                    // Set 4 completes the same pattern; its IDs are the last cosmetic entries in
                    // each armour band.
                    description = "Futuristic Helmet";
                    texture = Armour.setCosmeticHat4;
                    break;
                case ID.setCosmeticTorso4:
                    description = "Futuristic Top";
                    texture = Armour.setCosmeticTorso4;
                    appendageTexture = Armour.setCosmeticArm4;
                    appendageRotationVect = new Vector2(appendageTexture.Width / 2, 0);
                    frameWidth = texture.Width;
                    break;
                case ID.setCosmeticPelvis4:
                    description = "Futuristic Trousers";
                    texture = Armour.setCosmeticPelvis4;
                    frameWidth = texture.Width;
                    break;
                case ID.setCosmeticBoots4:
                    description = "Futuristic Boots";
                    texture = Armour.setCosmeticBoots4;
                    appendageTexture = Armour.setCosmeticBoots4;
                    appendageRotationVect = new Vector2(appendageTexture.Width / 2, appendageTexture.Height / 2);
                    frameWidth = texture.Width;
                    break;

                #endregion
            }

            // Skipped only while texture is null, which happens when no texture was ever assigned
            // and the ID is unmatched. With an unmatched ID and an older texture, the rectangle is
            // resized to that older texture.
            if (texture != null)
            {
                // The rectangle always starts at (0, 0) and spans the full texture. A 32x48
                // texture gives (0, 0, 32, 48).
                sourceRect.X = 0;
                sourceRect.Y = 0;
                sourceRect.Width = texture.Width;
                sourceRect.Height = texture.Height;
            }
        }
    }
    #endregion

    #region OBJECT IDs CLASS
    /// <summary>
    /// Integer constants grouped so that the numeric band a value falls in gives its kind. Each
    /// layer's empty value sits at the start of its band: 0, 256, 512 and 768. Particle and
    /// environment constants reuse small numbers from 0, so they only mean something when compared
    /// within their own set.
    /// </summary>
    public static class ID
    {
        // IDs RANGES =======================

        // 0- 255 = FRONT BLOCKS
        // 256 - 511 = FRONT ITEMS
        // 512 - 767 = BACKGROUND BLOCKS
        // 768 - 1023 = MECHANICAL BLOCKS
        // 1024 - 5000 = WEAPONS
        // 5001 - 6000 = HEAD ARMOUR
        // 6001 - 7000 = CHEST ARMOUR
        // 7001 - 7999 = LEGS ARMOUR
        // 8000 - 9000 = FEET ARMOUR


        // FRONT BLOCKS =======================

        public const int emptyFrontLayer = 0;

        //Earth
        public const int water1 = 1;
        /// <summary>
        /// The water levels run from 1 to 10 in sequence.
        /// </summary>
        public const int water2 = 2;
        public const int water3 = 3;
        public const int water4 = 4;
        public const int water5 = 5;
        public const int water6 = 6;
        public const int water7 = 7;
        public const int water8 = 8;
        public const int water9 = 9;
        public const int water10 = 10;

        /// <summary>
        /// Earth and grass directly follow the water values.
        /// </summary>
        public const int earth = 11;
        public const int grass = 12;



        //Building Block Ids
        public const int woodBrick = 13;
        /// <summary>
        /// The brick order here (wood, stone, red, future) is repeated for the platforms at 100 and
        /// for the rear bricks at 514.
        /// </summary>
        public const int stoneBrick = 14;
        public const int redBrick = 15;
        public const int futureBrick = 16;


        //Set 1 Roofing
        public const int set1RoofFront = 17;
        /// <summary>
        /// Values 21 to 79 are unassigned.
        /// </summary>
        public const int set2RoofFront = 18;
        public const int set3RoofFront = 19;
        public const int set4RoofFront = 20;

        //Windows
        public const int set1WindowFront = 80;
        /// <summary>
        /// Front windows and glass run from 80 to 89. The rear glass values are exactly 438 higher:
        /// 80 becomes 518 and 89 becomes 527.
        /// </summary>
        public const int set2WindowFront = 81;
        public const int blueWindowFront = 82;
        public const int redWindowFront = 83;
        public const int yellowGlassFront = 84;
        public const int greenGlassFront = 85;
        public const int purpleGlassFront = 86;
        public const int blackGlassFront = 87;
        public const int whiteGlassFront = 88;
        public const int turquiseGlassFront = 89;

        //Building Platforms 
        public const int woodBrickPlatform = 100;
        /// <summary>
        /// Platforms use the brick order, offset by 87 from the front bricks (13 becomes 100).
        /// </summary>
        public const int stoneBrickPlatform = 101;
        public const int redBrickPlatform = 102;
        public const int futureBrickPlatform = 103;

        //Shelves
        public const int set1Shelf = 104;
        /// <summary>
        /// Shelves 104 to 107 follow set numbers 1 to 4.
        /// </summary>
        public const int set2Shelf = 105;
        public const int set3Shelf = 106;
        public const int set4Shelf = 107;

        //Stairs
        public const int set2StairsLeft = 108;
        /// <summary>
        /// Stairs start at set 2, so there is no set 1 value. The right-facing value is the left
        /// one plus 3.
        /// </summary>
        public const int set3StairsLeft = 109;
        public const int set4StairsLeft = 110;
        public const int set2StairsRight = 111;
        public const int set3StairsRight = 112;
        public const int set4StairsRight = 113;


        //Slopes left
        public const int set1LeftSlope = 150;
        /// <summary>
        /// Left slopes run from 150 to 161.
        /// </summary>
        public const int set2LeftSlope = 151;
        public const int set3LeftSlope = 152;
        public const int set4LeftSlope = 153;
        public const int set3WindowLeftSlope = 154;
        public const int set4WindowLeftSlope = 155;
        public const int yellowGlassLeftSlope = 156;
        public const int greenGlassLeftSlope = 157;
        public const int purpleGlassLeftSlope = 158;
        public const int blackGlassLeftSlope = 159;
        public const int whiteGlassLeftSlope = 160;
        public const int turquiseGlassLeftSlope = 161;


        //Slopes Right
        public const int set1RightSlope = 200;
        /// <summary>
        /// Each right slope is its left slope plus 50. For example, set1LeftSlope 150 pairs with
        /// set1RightSlope 200, and turquise glass 161 pairs with 211.
        /// </summary>
        public const int set2RightSlope = 201;
        public const int set3RightSlope = 202;
        public const int set4RightSlope = 203;
        public const int set3WindowRightSlope = 204;
        public const int set4WindowRightSlope = 205;
        public const int yellowGlassRightSlope = 206;
        public const int greenGlassRightSlope = 207;
        public const int purpleGlassRightSlope = 208;
        public const int blackGlassRightSlope = 209;
        public const int whiteGlassRightSlope = 210;
        public const int turquiseGlassRightSlope = 211;

        //Banisters
        public const int set2Banister = 212;
        /// <summary>
        /// Banisters start at set 2, like the stairs.
        /// </summary>
        public const int set3Banister = 213;
        public const int set4Banister = 214;



        // FRONT ITEMS =======================

        public const int emptyItemLayer = 256;

        //Doors
        public const int set1DoorClosed = 257;
        /// <summary>
        /// Sets 1 to 3 each use three consecutive values: closed, open left, open right. Set 4 has
        /// only closed and open.
        /// </summary>
        public const int set1DoorOpenLeft = 258;
        public const int set1DoorOpenRight = 259;
        public const int set2DoorClosed = 260;
        public const int set2DoorOpenLeft = 261;
        public const int set2DoorOpenRight = 262;
        public const int set3DoorClosed = 263;
        public const int set3DoorOpenLeft = 264;
        public const int set3DoorOpenRight = 265;
        public const int set4DoorClosed = 266;
        public const int set4DoorOpen = 267;


        //Trap Doors
        public const int set1TrapDoorClosed = 268;
        /// <summary>
        /// Each trap door pair is closed followed by open up, one apart.
        /// </summary>
        public const int set1TrapDoorOpenUp = 269;
        public const int set2TrapDoorClosed = 270;
        public const int set2TrapDoorOpenUp = 271;
        public const int set3TrapDoorClosed = 272;
        public const int set3TrapDoorOpenUp = 273;
        public const int set4TrapDoorClosed = 274;
        public const int set4TrapDoorOpenUp = 275;

        //Lights
        public const int set1LightOn = 276;
        /// <summary>
        /// Within each set, the on value is even and off is on plus 1.
        /// </summary>
        public const int set1LightOff = 277;
        public const int set2LightOn = 278;
        public const int set2LightOff = 279;
        public const int set3LightOn = 280;
        public const int set3LightOff = 281;
        public const int set4LightOn = 282;
        public const int set4LightOff = 283;

        //Switches
        public const int set1SwitchOn = 284;
        /// <summary>
        /// Switches use the same on and off pairing as the lights: 284 and 285 for set 1.
        /// </summary>
        public const int set1SwitchOff = 285;
        public const int set2SwitchOn = 286;
        public const int set2SwitchOff = 287;
        public const int set3SwitchOn = 288;
        public const int set3SwitchOff = 289;
        public const int set4SwitchOn = 290;
        public const int set4SwitchOff = 291;

        //Tables
        public const int set1Table = 292;
        /// <summary>
        /// Tables 292 to 295 follow set numbers 1 to 4.
        /// </summary>
        public const int set2Table = 293;
        public const int set3Table = 294;
        public const int set4Table = 295;

        //Chairs
        public const int set1ChairL = 296;
        /// <summary>
        /// Chairs alternate L and R per set, unlike the beds below, which list all L values first.
        /// </summary>
        public const int set1ChairR = 297;
        public const int set2ChairL = 298;
        public const int set2ChairR = 299;
        public const int set3ChairL = 300;
        public const int set3ChairR = 301;
        public const int set4ChairL = 302;
        public const int set4ChairR = 303;

        //Beds
        public const int set1BedL = 304;
        /// <summary>
        /// L values for sets 1 to 4 come first, then R values, so the R value is the L value plus
        /// 4. set1BedL 304 pairs with set1BedR 308.
        /// </summary>
        public const int set2BedL = 305;
        public const int set3BedL = 306;
        public const int set4BedL = 307;
        public const int set1BedR = 308;
        public const int set2BedR = 309;
        public const int set3BedR = 310;
        public const int set4BedR = 311;

        //Drawbridge
        public const int drawBridgeSolid = 312;
        /// <summary>
        /// The solid and empty drawbridge values are adjacent.
        /// </summary>
        public const int drawBridgeEmpty = 313;

        //Transporter
        public const int transporter = 314;

        //Ladder
        public const int ladderSolid = 315;
        /// <summary>
        /// Values 317 and 318 are unassigned, which places the cookers at 319.
        /// </summary>
        public const int ladderEmpty = 316;

        //Cookers
        public const int set1CookerL = 319;
        /// <summary>
        /// From cookers to toilets, each group of eight lists L for sets 1 to 4, then R, so R is L
        /// plus 4.
        /// </summary>
        public const int set2CookerL = 320;
        public const int set3CookerL = 321;
        public const int set4CookerL = 322;
        public const int set1CookerR = 323;
        public const int set2CookerR = 324;
        public const int set3CookerR = 325;
        public const int set4CookerR = 326;

        //Fridges
        public const int set1FridgeL = 327;
        /// <summary>
        /// Fridges follow the same L and R layout: set1FridgeL 327 pairs with set1FridgeR 331.
        /// </summary>
        public const int set2FridgeL = 328;
        public const int set3FridgeL = 329;
        public const int set4FridgeL = 330;
        public const int set1FridgeR = 331;
        public const int set2FridgeR = 332;
        public const int set3FridgeR = 333;
        public const int set4FridgeR = 334;
        
        //Sinks
        public const int set1SinkL = 335;
        /// <summary>
        /// Sinks use the eight-value L and R layout starting at 335.
        /// </summary>
        public const int set2SinkL = 336;
        public const int set3SinkL = 337;
        public const int set4SinkL = 338;
        public const int set1SinkR = 339;
        public const int set2SinkR = 340;
        public const int set3SinkR = 341;
        public const int set4SinkR = 342;

        //Cabinets
        public const int set1CabinetL = 343;
        /// <summary>
        /// Cabinets use the eight-value L and R layout starting at 343.
        /// </summary>
        public const int set2CabinetL = 344;
        public const int set3CabinetL = 345;
        public const int set4CabinetL = 346;
        public const int set1CabinetR = 347;
        public const int set2CabinetR = 348;
        public const int set3CabinetR = 349;
        public const int set4CabinetR = 350;

        //Drawss
        public const int set1DrawsL = 351;
        /// <summary>
        /// Draws use the eight-value L and R layout starting at 351.
        /// </summary>
        public const int set2DrawsL = 352;
        public const int set3DrawsL = 353;
        public const int set4DrawsL = 354;
        public const int set1DrawsR = 355;
        public const int set2DrawsR = 356;
        public const int set3DrawsR = 357;
        public const int set4DrawsR = 358;

        //Dressers
        public const int set1DresserL = 359;
        /// <summary>
        /// Dressers use the eight-value L and R layout starting at 359.
        /// </summary>
        public const int set2DresserL = 360;
        public const int set3DresserL = 361;
        public const int set4DresserL = 362;
        public const int set1DresserR = 363;
        public const int set2DresserR = 364;
        public const int set3DresserR = 365;
        public const int set4DresserR = 366;

        //Coffee Tables
        public const int set1CoffeeTable = 367;
        /// <summary>
        /// Coffee tables have one value per set and no L or R pair.
        /// </summary>
        public const int set2CoffeeTable = 368;
        public const int set3CoffeeTable = 369;
        public const int set4CoffeeTable = 370;

        //Sofas
        public const int set1SofaL = 371;
        /// <summary>
        /// Sofas use the eight-value L and R layout starting at 371.
        /// </summary>
        public const int set2SofaL = 372;
        public const int set3SofaL = 373;
        public const int set4SofaL = 374;
        public const int set1SofaR = 375;
        public const int set2SofaR = 376;
        public const int set3SofaR = 377;
        public const int set4SofaR = 378;

        //Bookcases
        public const int set1BookcaseL = 379;
        /// <summary>
        /// Bookcases use the eight-value L and R layout starting at 379.
        /// </summary>
        public const int set2BookcaseL = 380;
        public const int set3BookcaseL = 381;
        public const int set4BookcaseL = 382;
        public const int set1BookcaseR = 383;
        public const int set2BookcaseR = 384;
        public const int set3BookcaseR = 385;
        public const int set4BookcaseR = 386;
        
        //Baths
        public const int set1BathL = 387;
        /// <summary>
        /// Baths use the eight-value L and R layout starting at 387.
        /// </summary>
        public const int set2BathL = 388;
        public const int set3BathL = 389;
        public const int set4BathL = 390;
        public const int set1BathR = 391;
        public const int set2BathR = 392;
        public const int set3BathR = 393;
        public const int set4BathR = 394;

        //Bath Sinks
        public const int set1BathSinkL = 395;
        /// <summary>
        /// Bath sinks use the eight-value L and R layout starting at 395.
        /// </summary>
        public const int set2BathSinkL = 396;
        public const int set3BathSinkL = 397;
        public const int set4BathSinkL = 398;
        public const int set1BathSinkR = 399;
        public const int set2BathSinkR = 400;
        public const int set3BathSinkR = 401;
        public const int set4BathSinkR = 402;

        //Toilets
        public const int set1ToiletL = 403;
        /// <summary>
        /// Toilets end the eight-value L and R run at 410.
        /// </summary>
        public const int set2ToiletL = 404;
        public const int set3ToiletL = 405;
        public const int set4ToiletL = 406;
        public const int set1ToiletR = 407;
        public const int set2ToiletR = 408;
        public const int set3ToiletR = 409;
        public const int set4ToiletR = 410;

        //Curtains
        public const int blueCurtainsOpen = 411;
        /// <summary>
        /// Open curtains run from 411 to 418 in the same colour order as the closed ones.
        /// </summary>
        public const int redCurtainsOpen = 412;
        public const int yellowCurtainsOpen = 413;
        public const int greenCurtainsOpen = 414;
        public const int purpleCurtainsOpen = 415;
        public const int blackCurtainsOpen = 416;
        public const int whiteCurtainsOpen = 417;
        public const int turquioseCurtainsOpen = 418;

        /// <summary>
        /// Each closed value is its open value plus 8. Blue goes from 411 to 419, and turquiose
        /// from 418 to 426.
        /// </summary>
        public const int blueCurtainsClosed = 419;
        public const int redCurtainsClosed = 420;
        public const int yellowCurtainsClosed = 421;
        public const int greenCurtainsClosed = 422;
        public const int purpleCurtainsClosed = 423;
        public const int blackCurtainsClosed = 424;
        public const int whiteCurtainsClosed = 425;
        public const int turquioseCurtainsClosed = 426;

        //Tvs
        public const int tvLeft = 427;
        /// <summary>
        /// The left and right TV values are adjacent.
        /// </summary>
        public const int tvRight = 428;

        //Stereos
        public const int stereoLeft = 429;
        /// <summary>
        /// The left and right stereo values are adjacent.
        /// </summary>
        public const int stereoRight = 430;


        //Vases
        public const int terracottaPlantPot = 431;
        /// <summary>
        /// The plant pot and three vases run from 431 to 434.
        /// </summary>
        public const int blueVase = 432;
        public const int redVase = 433;
        public const int yellowVase = 434;

        //Figurines
        public const int figurine1 = 435;
        /// <summary>
        /// Figurines 1 to 4 map to 435 to 438.
        /// </summary>
        public const int figurine2 = 436;
        public const int figurine3 = 437;
        public const int figurine4 = 438;

        //Sculptures
        public const int sculpture1 = 439;
        /// <summary>
        /// Sculptures 1 to 4 map to 439 to 442.
        /// </summary>
        public const int sculpture2 = 440;
        public const int sculpture3 = 441;
        public const int sculpture4 = 442;

        //Flags
        public const int blueFlag = 443;
        /// <summary>
        /// The four flag colours run from 443 to 446.
        /// </summary>
        public const int redFlag = 444;
        public const int yellowFlag = 445;
        public const int greenFlag = 446;

        //Wall Clock
        public const int wallClock = 447;

        //Photo
        public const int photoFrame = 448;

        //Small Wall paintings
        public const int smallSquarePainting1 = 449;
        /// <summary>
        /// Three small square paintings are followed by one small rectangular painting.
        /// </summary>
        public const int smallSquarePainting2 = 450;
        public const int smallSquarePainting3 = 451;
        public const int smallRectPainting1 = 452;

        //Large Wall Paintings 
        public const int largeRectPainting1 = 453;
        /// <summary>
        /// The large paintings list two rectangular values first, then two square ones.
        /// </summary>
        public const int largeRectPainting2 = 454;
        public const int largeSquarePainting1 = 455;
        public const int largeSquarePainting2 = 456;

        //Grandfather Clock
        public const int grandfatherClockLeft = 457;
        /// <summary>
        /// Left and right are adjacent, and 458 is the highest front-item value assigned.
        /// </summary>
        public const int grandfatherClockRight = 458;



        // BACKGROUND CLUTTER  =======================

        //FOREST
        public const int forestTree = 501;
        /// <summary>
        /// The clutter values 501 to 508 lie numerically between 256 and 511, so a test on the
        /// listed bands places them with the front items.
        /// </summary>
        public const int forestTreeCap = 502;
        public const int forestBranch = 503;
        //Flowers
        public const int wildGrass = 504;
        /// <summary>
        /// Flower and grass clutter continue straight on from the forest values.
        /// </summary>
        public const int whiteFlower = 505;
        public const int yellowFlower = 506;
        public const int blueFlower = 507;
        public const int pinkFlower = 508;



        // BACKGROUND BLOCKS =======================

        public const int emptyBackgroundLayer = 512;

        /// <summary>
        /// The rear earth value directly follows the empty background value.
        /// </summary>
        public const int earthRear = 513;



        //Brick
        public const int woodBrickRear = 514;
        /// <summary>
        /// Each rear brick is its front brick plus 501 (13 becomes 514), keeping the same order.
        /// </summary>
        public const int stoneBrickRear = 515;
        public const int redBrickRear = 516;
        public const int futureBrickRear = 517;

        //Windows
        public const int set1GlassRear = 518;
        /// <summary>
        /// Rear glass keeps the front window order, 438 higher.
        /// </summary>
        public const int set2GlassRear = 519;
        public const int blueGlassRear = 520;
        public const int redGlassRear = 521;
        public const int yellowGlassRear = 522;
        public const int greenGlassRear = 523;
        public const int purpleGlassRear = 524;
        public const int blackGlassRear = 525;
        public const int whiteGlassRear = 526;
        public const int turquioseGlassRear = 527;

        //Roof
        public const int set1RoofRear = 528;
        /// <summary>
        /// Each rear roof is its front roof plus 511 (17 becomes 528).
        /// </summary>
        public const int set2RoofRear = 529;
        public const int set3RoofRear = 530;
        public const int set4RoofRear = 531;

        //Wallpaper 
        public const int blueWallPaper = 532;
        /// <summary>
        /// Plain colour wallpapers run from 532 to 541.
        /// </summary>
        public const int redWallPaper = 533;
        public const int yellowWallPaper = 534;
        public const int greenWallPaper = 535;
        public const int purpleWallPaper = 536;
        public const int blackWallPaper = 537;
        public const int whiteWallPaper = 538;
        public const int turquioseWallPaper = 539;
        public const int orangeWallPaper = 540;
        public const int brownWallPaper = 541;

        /// <summary>
        /// Patterned wallpapers run from 542 to 549.
        /// </summary>
        public const int heartWallPaper = 542;
        public const int flowerWallPaper = 543;
        public const int leafWallPaper = 544;
        public const int rainbowWallPaper = 545;
        public const int starWallPaper = 546;
        public const int rocketWallPaper = 547;
        public const int stripeyWallPaper = 548;
        public const int embossedWallPaper = 549;

        /// <summary>
        /// Further patterned wallpapers continue at 550 and 551.
        /// </summary>
        public const int flower2WallPaper = 550;
        public const int stripe2WallPaper = 551;


        //Skirting Boards
        public const int whiteSkirtingBoard = 552;
        /// <summary>
        /// The skirting boards use 552 and 553.
        /// </summary>
        public const int woodSkirtingBoard = 553;
        /// <summary>
        /// Set to 560, above the highest skirting value of 553, which leaves 554 to 559 unassigned
        /// before it.
        /// </summary>
        public const int lastSkirtingBoard = 560;


        // MECHANICAL BLOCKS =======================
        public const int emptyMechanicLayer = 768;

        //Wires
        public const int redWire = 769;
        /// <summary>
        /// The two red wire values are adjacent, after the empty mechanical value at 768.
        /// </summary>
        public const int redWire2 = 770;

        //Channels
        public const int upChannel = 771;
        /// <summary>
        /// The four channel directions run up, down, left, right, from 771 to 774.
        /// </summary>
        public const int downChannel = 772;
        public const int leftChannel = 773;
        public const int rightChannel = 774;


        // WEAPONS =======================
        public const int pickAxe = 1024;
        /// <summary>
        /// Weapons are spaced about ten apart (1024, 1035, 1045, 1055) rather than packed together.
        /// </summary>
        public const int axe = 1035;
        public const int hammer = 1045;
        public const int wireCutters = 1055;
        /// <summary>
        /// Upper bound of the weapon band. The values between 1055 and 5000 are unassigned.
        /// </summary>
        public const int lastWeapon = 5000;


        // HEAD ARMOUR =======================
        // >= 5001 = is armour <= 6000

        public const int baseHeadMan = 5001;
        /// <summary>
        /// Only baseHeadMan has a case in reallocateArmour. The woman and child heads have none, so
        /// passing them changes only reference and defence.
        /// </summary>
        public const int baseHeadWoman = 5002;
        public const int baseHeadChild = 5003;
        public const int setCosmeticHat1 = 5004;
        public const int setCosmeticHat2 = 5005;
        public const int setCosmeticHat3 = 5006;
        public const int setCosmeticHat4 = 5007;

        /// <summary>
        /// This value has no case in reallocateArmour.
        /// </summary>
        public const int headAmour1 = 5501;

        /// <summary>
        /// Upper bound of the head band, which covers 5001 to 6000.
        /// </summary>
        public const int lastHead = 6000;

        // CHEST ARMOUR  =======================
        // >= 6001 = is armour <= 7000

        public const int baseTorso = 6001;
        /// <summary>
        /// baseTorsoChild has no case in reallocateArmour. Cosmetic torsos 1 to 4 map to 6003 to
        /// 6006.
        /// </summary>
        public const int baseTorsoChild = 6002;
        public const int setCosmeticTorso1 = 6003;
        public const int setCosmeticTorso2 = 6004;
        public const int setCosmeticTorso3 = 6005;
        public const int setCosmeticTorso4 = 6006;

        /// <summary>
        /// This value has no case in reallocateArmour.
        /// </summary>
        public const int torsoArmour1 = 6501;

        /// <summary>
        /// Upper bound of the torso band, which covers 6001 to 7000.
        /// </summary>
        public const int lastTorso = 7000;
        // LEGS ARMOUR  =======================

        public const int basePelvis = 7001;
        /// <summary>
        /// basePelvisChild has no case in reallocateArmour. Cosmetic pelvis values run from 7003 to
        /// 7006.
        /// </summary>
        public const int basePelvisChild = 7002;
        public const int setCosmeticPelvis1 = 7003;
        public const int setCosmeticPelvis2 = 7004;
        public const int setCosmeticPelvis3 = 7005;
        public const int setCosmeticPelvis4 = 7006;
        
        /// <summary>
        /// This value has no case in reallocateArmour.
        /// </summary>
        public const int pelvisArmour1 = 7501;

        /// <summary>
        /// This band ends at 7999, because the feet band begins at 8000 with baseBoots.
        /// </summary>
        public const int lastPelvis = 7999;

        // FEET ARMOUR  =======================

        public const int baseBoots = 8000;
        /// <summary>
        /// Each set's boots value is 8000 plus its set number.
        /// </summary>
        public const int setCosmeticBoots1 = 8001;
        public const int setCosmeticBoots2 = 8002;
        public const int setCosmeticBoots3 = 8003;
        public const int setCosmeticBoots4 = 8004;
        
        /// <summary>
        /// This value has no case in reallocateArmour.
        /// </summary>
        public const int bootArmour1 = 8501;

        /// <summary>
        /// Upper bound of the feet band, which covers 8000 to 9000.
        /// </summary>
        public const int lastBoots = 9000;



        // PARTICLES TYPES  =======================

        public const int noParticle = 0;
        /// <summary>
        /// Particle types start again from 0, so they share numbers with the front blocks. For
        /// example, 1 is both water1 and earthParticle.
        /// </summary>
        public const int earthParticle = 1;
        public const int wildGrassParticle = 2;
        public const int waterParticle = 3;
        public const int set1WoodParticle = 4;
        public const int medievalBrickParticle = 5;
        public const int contemporaryBrickParticle = 6;
        public const int futuristicBrickParticle = 7;
        public const int medievalWindowParticle = 8;
        public const int contemporaryWindowParticle = 9;
        public const int futuristicWindowParticle = 10;
        public const int set1RoofParticle = 11;
        public const int set2RoofParticle = 12;
        public const int set3RoofParticle = 13;
        public const int wireParticle = 14;
        public const int set2WoodParticle = 15;
        public const int airBubbleParticle = 16;
        public const int magicDustParticle = 17;



        // ENVIRONMENT TYPES  =======================

        public const int skyScreen = 0;
        /// <summary>
        /// Screen types also start from 0 and form a separate set from the blocks and particles.
        /// </summary>
        public const int seaScreen = 1;
        public const int forestScreen = 2;
        public const int caveScreen = 3;
        public const int nonInteractableScreen = 4;
    }

    #endregion
}
