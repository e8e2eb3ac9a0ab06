/*
 * Runs the XNA game loop for a turn-based board game whose fields have owners and soldier counts.
 * Initialize creates the userInterface held in MojVmesnik and loads the textures and font.
 * LoadContent, reached through base.Initialize, creates the SpriteBatch and starts the song.
 * Update sends each new touch or left-click position to MojVmesnik.kliknilSemTukaj and keeps music
 * playback in step with the Zvok setting. Draw chooses a screen from MojVmesnik.trenutnaStran and
 * reads the map, players, phase and selection from MojVmesnik.mojaIgra, the settings from
 * mojeNastavitve, and the selected field index, or -1 for none, from izbrani.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using WindowsPhoneGame1.logika;

namespace WindowsPhoneGame1
{

    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        /// <summary>
        /// Created in LoadContent, so every Draw call relies on LoadContent having already run.
        /// </summary>
        SpriteBatch spriteBatch;

        /// <summary>
        /// A 1x1 texture filled in Initialize. Draw stretches and tints it for every solid bar,
        /// button box and line pixel. SpriteBatch multiplies the texture colour by the tint, so the
        /// Wheat fill slightly darkens each colour it is drawn with.
        /// </summary>
        Texture2D dumyTexture;
        /// <summary>
        /// The circle sprite used for each field's disc, its black outline, the white selection
        /// ring and the red or green neighbour rings.
        /// </summary>
        Texture2D krogTekstura;
        /// <summary>
        /// Drawn on the end screen when player 0's colour equals the colour chosen in the settings;
        /// otherwise porazTeX is drawn.
        /// </summary>
        Texture2D zmagaTeX;
        Texture2D porazTeX;
        Texture2D logo;
        Texture2D meni;
        Texture2D nastavitveTextura;
        Texture2D kvadratTeX;
        Texture2D upTeX;

        Color a;
        /// <summary>
        /// Starts as the logo image and is replaced in Draw for each field according to its
        /// skupina, so between frames it holds the last field's terrain texture.
        /// </summary>
        Texture2D terenTekstura;
        SpriteFont pisava;
        TouchCollection prejsnoStanje;
        /// <summary>
        /// Mouse state from the previous Update, kept so that a held button counts as one click and
        /// not one per frame.
        /// </summary>
        MouseState prejsnaMiska;
        
        List<Point> sredisca = new List<Point>();
        List<Polje> mojapolja = new List<Polje>();
        List<Skupina> mojaskupina = new List<Skupina>();

        Song mojaPesem;

        /// <summary>
        /// Both Update and Draw dereference this from the first frame. The Game class runs
        /// Initialize, where it is created, before either of them.
        /// </summary>
        userInterface MojVmesnik;

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";

            // 333333 ticks of 100 ns each is 33.3333 ms, so the fixed-step loop aims for 1 /
            // 0.0333 ≈ 30 updates a second.
            TargetElapsedTime = TimeSpan.FromTicks(333333);
            // While the game window is inactive, the loop sleeps a full second between frames.
            InactiveSleepTime = TimeSpan.FromSeconds(1);
            // This forces a 30hz frame rate on all platforms,
            // though WP7 seems to run slightly faster on average (32hz).
            
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            // Created before anything is loaded, because the first Update and Draw read
            // trenutnaStran, mojeNastavitve and mojaIgra from it.
            MojVmesnik = new userInterface();
            
            // The GraphicsDevice already exists when Initialize runs, which is why a texture can
            // be built here and not only in LoadContent.
            dumyTexture = new Texture2D(GraphicsDevice, 1, 1);
            dumyTexture.SetData(new[] { Color.Wheat });
            a = Color.Salmon;
            // Content is loaded here, before base.Initialize, so these textures and the font exist
            // before LoadContent and the first Draw.
            krogTekstura = Content.Load<Texture2D>("slike/Circle");
            zmagaTeX = Content.Load<Texture2D>("slike/zmaga");
            porazTeX = Content.Load<Texture2D>("slike/poraz");
            upTeX = Content.Load<Texture2D>("slike/up");
            logo = Content.Load<Texture2D>("slike/logo");
            meni = Content.Load<Texture2D>("slike/meni");
            nastavitveTextura = Content.Load<Texture2D>("slike/nastavitve");
            // A placeholder only. The game and overview screens assign a terrain texture per field
            // before drawing any tile.
            terenTekstura = Content.Load<Texture2D>("slike/logo");
            kvadratTeX = Content.Load<Texture2D>("slike/kvadrat");
            pisava = Content.Load<SpriteFont>("pisava");

            
            
            // base.Initialize calls LoadContent, so spriteBatch and the song are set up after the
            // textures above.
            base.Initialize();
        }
        /// <summary>
        /// Returns the squared Euclidean distance with no square root. For example, (0,0) to (3,4)
        /// gives 9 + 16 = 25, not 5. Both squares are non-negative, so Math.Abs leaves the sum
        /// unchanged.
        /// </summary>
        public double distance(Point a, Point b)
        {
            return Math.Abs(Math.Pow(b.X - a.X, 2.0) + Math.Pow(b.Y - a.Y, 2.0));
            
        }
        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);
            // The song starts here whatever Zvok holds. If sound is off, the first Update pauses
            // it.
            mojaPesem = Content.Load<Song>("muska");
            MediaPlayer.Play(mojaPesem);
        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            // Allows the game to exit
            if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed)
                this.Exit();
            
            // GetState returns every current touch point; only the first one is looked at.
            TouchCollection kliknjeno = TouchPanel.GetState();
            if (kliknjeno.Count != 0)
            {
                // A touch has the Pressed state only in the frame the finger lands, so holding a
                // finger down does not repeat the click.
                if (kliknjeno[0].State == TouchLocationState.Pressed)
                {
                    
                    // The touch position is a float Vector2. The casts truncate it to whole
                    // pixels, for example (120.7, 33.2) becomes (120, 33).
                    MojVmesnik.kliknilSemTukaj(new Point((int)kliknjeno[0].Position.X, (int)kliknjeno[0].Position.Y));
                    

                }
            }
          
            // Checked every frame. With sound on, any state other than Playing, including Paused
            // or Stopped after the song ends, leads to another Play call, so the song keeps
            // restarting while sound is enabled.
            if (MojVmesnik.mojeNastavitve.Zvok == true && MediaPlayer.State != MediaState.Playing)
            { MediaPlayer.Play(mojaPesem); 
            }
            else if(MojVmesnik.mojeNastavitve.Zvok == false && MediaPlayer.State == MediaState.Playing)
            {
                // Pause is only called while the song is playing, so turning sound off while it is
                // already paused does nothing.
                MediaPlayer.Pause();
            }
            // On the desktop the touch panel stays empty: a fresh left press stands in for the tap.
            MouseState miska = Mouse.GetState();
            // A click counts only on the frame where the button is down now and was up in the
            // previous Update.
            if (miska.LeftButton == ButtonState.Pressed && prejsnaMiska.LeftButton == ButtonState.Released)
                MojVmesnik.kliknilSemTukaj(new Point(miska.X, miska.Y));
            // Must stay after the check above; storing the state first would make the current and
            // previous states identical, and no click would ever fire.
            prejsnaMiska = miska;
            prejsnoStanje = kliknjeno;
            base.Update(gameTime);
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            // Every screen draws over this black clear; pixels a screen leaves uncovered stay
            // black.
            GraphicsDevice.Clear(Color.Black);

            // Each case opens and closes its own SpriteBatch batches. A trenutnaStran value with
            // no case ends in the exception at the bottom.
            switch (MojVmesnik.trenutnaStran)
            {
                case (kjeSem.splashScreen):
                    spriteBatch.Begin();
                    // The logo is drawn at its native size, 160 px in from the left edge.
                    spriteBatch.Draw(logo, new Rectangle(160, 0, logo.Width, logo.Height),Color.White);
                    spriteBatch.End();
                    break;
                case (kjeSem.meni):
                    spriteBatch.Begin();
                    spriteBatch.Draw(meni, new Rectangle(0,0, meni.Width, meni.Height), Color.White);
                    spriteBatch.End();
                    break;
                case (kjeSem.nastavitve):
                    spriteBatch.Begin();
                    // The settings image is stretched to 800x480, the screen size the fixed
                    // coordinates on every screen are laid out for.
                    spriteBatch.Draw(nastavitveTextura, new Rectangle(0, 0, 800, 480), Color.White);
                    // The fallback marker, 63x52 at x 355, is used when mojaBarva is none of the
                    // four colours. Otherwise a 60x48 marker sits over the chosen swatch: red at
                    // 355, yellow at 418, green at 480 and blue at 542, roughly 62 px apart.
                    Rectangle kvadracek = new Rectangle(355, 178, 63, 52);
                    if (MojVmesnik.mojeNastavitve.mojaBarva == Color.Red)
                    { kvadracek = new Rectangle(355, 178, 60, 48); }
                    else if (MojVmesnik.mojeNastavitve.mojaBarva == Color.Yellow)
                    { kvadracek = new Rectangle(418, 178, 60, 48); } 
                    else if (MojVmesnik.mojeNastavitve.mojaBarva == Color.Green)
                    { kvadracek = new Rectangle(480, 178, 60, 48); }
                    else if (MojVmesnik.mojeNastavitve.mojaBarva == Color.Blue)
                    { kvadracek = new Rectangle(542, 178, 60, 48); }

                    // Drawn after the background, so the marker appears on top of the swatch.
                    spriteBatch.Draw(kvadratTeX, kvadracek, Color.White);
                    // When sound is off, two 175x3 red bars at y 268 and y 275 are drawn across
                    // the sound option.
                    if (MojVmesnik.mojeNastavitve.Zvok == false)
                    {
                        spriteBatch.Draw(dumyTexture, new Rectangle(55, 268, 175, 3), Color.Red);
                        spriteBatch.Draw(dumyTexture, new Rectangle(55, 275, 175, 3), Color.Red);
                    }
                    // Which label appears at (360, 320) depends only on the tipMape flag.
                    if(MojVmesnik.mojeNastavitve.tipMape)
                    {
                        spriteBatch.DrawString(pisava, "Privzeta", new Vector2(360, 320), Color.Red);
                    }
                    else
                    {
                        spriteBatch.DrawString(pisava, "Generirana", new Vector2(360, 320), Color.Red);
                    }
                    spriteBatch.End();
                    break;
                case (kjeSem.igra):
                    // Immediate mode draws each sprite as soon as it is submitted. AlphaBlend lets
                    // the terrain tiles' transparent edges show what lies below.
                    spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend);

                    foreach (Polje trenutnoPolje in MojVmesnik.mojaIgra.mapa.polja)
                    {
                        // The terrain texture comes from skupina % 5, so groups 0, 5 and 10 share
                        // one texture. A negative skupina gives a negative remainder in C#,
                        // matches no branch, and the previous field's texture is kept. The
                        // ContentManager caches assets by name, so repeated Load calls return the
                        // same texture.
                        if (trenutnoPolje.skupina % 5 == 0)
                        {
                            terenTekstura = Content.Load<Texture2D>("slike/morje");
                        }
                        else if (trenutnoPolje.skupina % 5 == 1)
                        {
                            terenTekstura = Content.Load<Texture2D>("slike/dirt");
                        }
                        else if (trenutnoPolje.skupina % 5 == 2)
                        {
                            terenTekstura = Content.Load<Texture2D>("slike/pesek");
                        }
                        else if (trenutnoPolje.skupina % 5 == 3)
                        {
                            terenTekstura = Content.Load<Texture2D>("slike/kamenje");
                        }
                        else if (trenutnoPolje.skupina % 5 == 4)
                        {
                            terenTekstura = Content.Load<Texture2D>("slike/trava");
                        }
                        // Each border point is a grid cell drawn as a 22x22 tile. Odd rows are
                        // shifted 10 px to the left. For example, (3,4) lands at x = -2 + 20*3 =
                        // 58, y = -6 + 60 = 54, and (3,5) lands at x = -12 + 60 = 48, y = 9 + 60 =
                        // 69. The tint is the owner's colour blended halfway to white, so red
                        // becomes about (255,128,128).
                        foreach (Point trenutnaRobnaTocka in trenutnoPolje.robneTocke)
                        {
                            if (trenutnaRobnaTocka.Y % 2 == 0)
                                spriteBatch.Draw(terenTekstura, new Rectangle(-2 + (21 * trenutnaRobnaTocka.X) - trenutnaRobnaTocka.X, -6 + (15 * trenutnaRobnaTocka.Y), 22, 22), Color.Lerp( MojVmesnik.mojaIgra.igralci[trenutnoPolje.indexLastnika].barva, Color.White, 0.5f));
                            
                            else
                                spriteBatch.Draw(terenTekstura, new Rectangle(-12 + (21 * trenutnaRobnaTocka.X) - trenutnaRobnaTocka.X, 9 + (15 * (trenutnaRobnaTocka.Y - 1)), 22, 22), Color.Lerp( MojVmesnik.mojaIgra.igralci[trenutnoPolje.indexLastnika].barva, Color.White,0.5f));
                            
                        }
                    }
                    spriteBatch.End();
                    // Connection lines use a separate Additive batch, so where lines overlap,
                    // their colours add up and the pixels get brighter.
                    spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.Additive);

                    rasterizacija mojaRast = new rasterizacija();
                    // Used as the disc diameter below, not a radius: each disc spans from the
                    // field centre minus 25 with a width of 51.
                    int velikiPoluRadij = 50;
                    foreach (Polje trenutnoPolje in MojVmesnik.mojaIgra.mapa.polja)
                    {
                        // A line is drawn from this field's centre to each listed neighbour's
                        // centre. If two fields list each other, that line is drawn twice, and in
                        // additive mode it comes out brighter.
                        foreach (int soseski in trenutnoPolje.indexSoseda)
                        {
                            List<Color> barve = new List<Color>();
                            int i = 0;
                            bool zamenjaniXY = false;
                            // The rasteriser fills barve with one colour per returned point. When
                            // it sets zamenjaniXY, the points come back with X and Y swapped, and
                            // the loop swaps them back when drawing.
                            List<Point> crte = mojaRast.crtaRasteriziraj(trenutnoPolje.sredina, MojVmesnik.mojaIgra.mapa.polja[soseski].sredina, ref barve, ref zamenjaniXY);
                            i = 0;
                            // Every returned point becomes one 1x1 pixel in its own colour, so
                            // barve must hold at least as many entries as crte.
                            while (i < crte.Count)
                            {
                                if (zamenjaniXY == false)
                                    spriteBatch.Draw(dumyTexture, new Rectangle(crte[i].X, crte[i].Y, 1, 1), barve[i]);
                                else
                                    spriteBatch.Draw(dumyTexture, new Rectangle(crte[i].Y, crte[i].X, 1, 1), barve[i]);
                                i++;
                            }
                        }
                    }
                    spriteBatch.End();
                    // The default batch is used for the rings, discs and text that sit on top of
                    // the terrain and lines.
                    spriteBatch.Begin();
                    velikiPoluRadij = 50;
                    // Counts fields as the loop below walks polja in index order, so that it can
                    // be compared with izbrani, which is a field index.
                    int trenutniSredisca = 0;
                    // During the attack phase, neighbours of the selected field owned by another
                    // player get a red ring. During fortification, neighbours owned by the current
                    // player get a green ring. Each ring is 57 px wide from centre - 28, so about
                    // 2 px of it shows outside the 53 px black outline.
                    if (MojVmesnik.mojaIgra.faza == fazaIgre.napadanje && MojVmesnik.izbrani != -1)
                    {
                        foreach (int soseda in MojVmesnik.mojaIgra.mapa.polja[MojVmesnik.izbrani].indexSoseda)
                        {
                            if (MojVmesnik.mojaIgra.mapa.polja[soseda].indexLastnika != MojVmesnik.mojaIgra.naPotezi)
                                spriteBatch.Draw(krogTekstura, new Rectangle(MojVmesnik.mojaIgra.mapa.polja[soseda].sredina.X - velikiPoluRadij / 2-3, MojVmesnik.mojaIgra.mapa.polja[soseda].sredina.Y - velikiPoluRadij / 2-3, velikiPoluRadij+7, velikiPoluRadij+7), Color.Red);
                        }
                    }
                    else if (MojVmesnik.mojaIgra.faza == fazaIgre.fortifikacija && MojVmesnik.izbrani != -1)
                    {

                        foreach (int soseda in MojVmesnik.mojaIgra.mapa.polja[MojVmesnik.izbrani].indexSoseda)
                        {
                            if (MojVmesnik.mojaIgra.mapa.polja[soseda].indexLastnika == MojVmesnik.mojaIgra.naPotezi)
                                spriteBatch.Draw(krogTekstura, new Rectangle(MojVmesnik.mojaIgra.mapa.polja[soseda].sredina.X - velikiPoluRadij / 2-3, MojVmesnik.mojaIgra.mapa.polja[soseda].sredina.Y - velikiPoluRadij / 2-3, velikiPoluRadij+7, velikiPoluRadij+7), Color.Green);
                        }
                    }

                    
                    // For each field, the order is: white selection ring, then black outline, then
                    // the disc in the owner's colour blended 20% toward white, then the soldier
                    // count. Each later draw covers the middle of the earlier one.
                    foreach (Polje trenutnoPolje in MojVmesnik.mojaIgra.mapa.polja)
                    {
                        if (MojVmesnik.izbrani == trenutniSredisca)
                        {
                            spriteBatch.Draw(krogTekstura, new Rectangle(trenutnoPolje.sredina.X - velikiPoluRadij / 2 - 3, trenutnoPolje.sredina.Y - velikiPoluRadij / 2 - 3, velikiPoluRadij + 7, velikiPoluRadij + 7), Color.White);
                        }

                        spriteBatch.Draw(krogTekstura, new Rectangle(trenutnoPolje.sredina.X - velikiPoluRadij / 2 - 1, trenutnoPolje.sredina.Y - velikiPoluRadij / 2 - 1, velikiPoluRadij + 3, velikiPoluRadij + 3), Color.Black);
                        spriteBatch.Draw(krogTekstura, new Rectangle(trenutnoPolje.sredina.X - velikiPoluRadij / 2, trenutnoPolje.sredina.Y - velikiPoluRadij / 2, velikiPoluRadij + 1, velikiPoluRadij + 1), Color.Lerp( MojVmesnik.mojaIgra.igralci[trenutnoPolje.indexLastnika].barva,Color.White,0.2f));
                        string vojakoviSTRING = trenutnoPolje.steviloVojakov.ToString();
                        trenutniSredisca++;
                        // The x position is shifted by 8 * (3 - digits): 1 digit gives +16, 2
                        // digits give +8 and 3 digits give 0, which roughly centres short numbers.
                        // Four or more digits move the text left of the disc.
                        spriteBatch.DrawString(pisava, vojakoviSTRING, new Vector2(trenutnoPolje.sredina.X - velikiPoluRadij / 2 + 8 * (3 - vojakoviSTRING.Length), trenutnoPolje.sredina.Y - velikiPoluRadij / 2 + 5), Color.Black);
                    }
                    // A full-height side panel from x 650 to 800 in the current player's colour.
                    // Each button below is a black rectangle with a box lightened 45% toward white
                    // drawn slightly inside it.
                    spriteBatch.Draw(dumyTexture, new Rectangle(650, 0, 150, 480), MojVmesnik.mojaIgra.igralci[MojVmesnik.mojaIgra.naPotezi].barva);
                    spriteBatch.Draw(dumyTexture, new Rectangle(655, 47, 150, 26), Color.Lerp( MojVmesnik.mojaIgra.igralci[MojVmesnik.mojaIgra.naPotezi].barva, Color.White,0.45f));
                    
                    spriteBatch.DrawString(pisava, "Na vrsti:", new Vector2(650, 10), Color.Black);
                    spriteBatch.DrawString(pisava, MojVmesnik.mojaIgra.igralci[MojVmesnik.mojaIgra.naPotezi].ime, new Vector2(655, 40), Color.Black);
                    spriteBatch.Draw(dumyTexture, new Rectangle(655, 117, 150, 26), Color.Lerp( MojVmesnik.mojaIgra.igralci[MojVmesnik.mojaIgra.naPotezi].barva, Color.White,0.45f));
                    spriteBatch.DrawString(pisava, "Faza igre", new Vector2(650, 80), Color.Black);
                    spriteBatch.DrawString(pisava, MojVmesnik.mojaIgra.faza.ToString(), new Vector2(655, 110), Color.Black);
                    spriteBatch.Draw(dumyTexture, new Rectangle(653, 405, 147, 30), Color.Black);
                    spriteBatch.Draw(dumyTexture, new Rectangle(653, 442, 147, 30), Color.Black);
                    spriteBatch.Draw(dumyTexture, new Rectangle(655, 407, 150, 26), Color.Lerp( MojVmesnik.mojaIgra.igralci[MojVmesnik.mojaIgra.naPotezi].barva ,Color.White,0.45f));
                    spriteBatch.Draw(dumyTexture, new Rectangle(655, 444, 150, 26),Color.Lerp( MojVmesnik.mojaIgra.igralci[MojVmesnik.mojaIgra.naPotezi].barva ,Color.White,0.45f));
                    // The newline puts the two labels on the two boxes drawn at y 407 and y 444.
                    spriteBatch.DrawString(pisava, "Drzave\nNazaj", new Vector2(660, 400), Color.Black);
                    // Draws the controls for the current phase. In the reinforcement phase, each
                    // of the current player's fields gets the up icon at the top-left of its disc,
                    // and the stock count is shown. The attack phase shows one tall button.
                    // Fortification shows two buttons, one above the other.
                    switch (MojVmesnik.mojaIgra.faza)
                    {
                        case (fazaIgre.okrepitve):
                            foreach (Polje trenutnoPolje in MojVmesnik.mojaIgra.mapa.polja)
                            {
                                if (trenutnoPolje.indexLastnika == MojVmesnik.mojaIgra.naPotezi)
                                    spriteBatch.Draw(upTeX, new Rectangle(trenutnoPolje.sredina.X - velikiPoluRadij / 2-3, trenutnoPolje.sredina.Y - velikiPoluRadij / 2 - 3, 20, 20), Color.White);
                            }
                            spriteBatch.Draw(dumyTexture, new Rectangle(659, 192, 150, 26), Color.Lerp( MojVmesnik.mojaIgra.igralci[MojVmesnik.mojaIgra.naPotezi].barva,Color.White,0.45f));
                            spriteBatch.DrawString(pisava, "Zaloga:\n " + MojVmesnik.mojaIgra.igralci[MojVmesnik.mojaIgra.naPotezi].naZalogi, new Vector2(650, 150), Color.Black);
                           break;
                        case (fazaIgre.napadanje):
                            spriteBatch.Draw(dumyTexture, new Rectangle(653, 156, 160, 69), Color.Black);
                            spriteBatch.Draw(dumyTexture, new Rectangle(655, 158, 150, 65), Color.Lerp(MojVmesnik.mojaIgra.igralci[MojVmesnik.mojaIgra.naPotezi].barva,Color.White,0.45f));
                            spriteBatch.DrawString(pisava, "Konec\n napada", new Vector2(660, 150), Color.Black);
                            break;
                        case (fazaIgre.fortifikacija):
                            spriteBatch.Draw(dumyTexture, new Rectangle(653, 156, 157, 30), Color.Black);
                            spriteBatch.Draw(dumyTexture, new Rectangle(655, 158, 150, 26), Color.Lerp( MojVmesnik.mojaIgra.igralci[MojVmesnik.mojaIgra.naPotezi].barva,Color.White,0.45f));
                            spriteBatch.DrawString(pisava, "Odznaci", new Vector2(660, 150), Color.Black);
                            spriteBatch.Draw(dumyTexture, new Rectangle(653, 196, 157, 69), Color.Black);
                            spriteBatch.Draw(dumyTexture, new Rectangle(655, 198, 150, 65), Color.Lerp( MojVmesnik.mojaIgra.igralci[MojVmesnik.mojaIgra.naPotezi].barva,Color.White,0.45f));
                            spriteBatch.DrawString(pisava, "Konec\n poteze", new Vector2(660, 190), Color.Black);
                            break;
                    }

                    spriteBatch.End();
                    break;
                // Draws the same terrain and connection lines as the game screen, but the tiles
                // are untinted, because Color.White keeps the texture's own colours. The discs
                // have no selection or neighbour rings, and the panel has only the lower button.
                case (kjeSem.kontinenti):
                    spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend);

                    foreach (Polje trenutnoPolje in MojVmesnik.mojaIgra.mapa.polja)
                    {
                        if (trenutnoPolje.skupina % 5 == 0)
                        {
                            terenTekstura = Content.Load<Texture2D>("slike/morje");
                        }
                        else if (trenutnoPolje.skupina % 5 == 1)
                        {
                            terenTekstura = Content.Load<Texture2D>("slike/dirt");
                        }
                        else if (trenutnoPolje.skupina % 5 == 2)
                        {
                            terenTekstura = Content.Load<Texture2D>("slike/pesek");
                        }
                        else if (trenutnoPolje.skupina % 5 == 3)
                        {
                            terenTekstura = Content.Load<Texture2D>("slike/kamenje");
                        }
                        else if (trenutnoPolje.skupina % 5 == 4)
                        {
                            terenTekstura = Content.Load<Texture2D>("slike/trava");
                        }
                        foreach (Point trenutnaRobnaTocka in trenutnoPolje.robneTocke)
                        {
                            if (trenutnaRobnaTocka.Y % 2 == 0)
                                spriteBatch.Draw(terenTekstura, new Rectangle(-2 + (21 * trenutnaRobnaTocka.X) - trenutnaRobnaTocka.X, -6 + (15 * trenutnaRobnaTocka.Y), 22, 22), Color.White);
                            
                            else
                                spriteBatch.Draw(terenTekstura, new Rectangle(-12 + (21 * trenutnaRobnaTocka.X) - trenutnaRobnaTocka.X, 9 + (15 * (trenutnaRobnaTocka.Y - 1)), 22, 22), Color.White);
                            
                        }
                    }
                    spriteBatch.End();
                    spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.Additive);
                    rasterizacija mojaRasterizacija = new rasterizacija();
                    velikiPoluRadij = 50;
                    foreach (Polje trenutnoPolje in MojVmesnik.mojaIgra.mapa.polja)
                    {
                        foreach (int soseski in trenutnoPolje.indexSoseda)
                        {
                            List<Color> barve = new List<Color>();
                            int i = 0;
                            bool zamenjaniXY = false;
                            List<Point> crte = mojaRasterizacija.crtaRasteriziraj(trenutnoPolje.sredina, MojVmesnik.mojaIgra.mapa.polja[soseski].sredina, ref barve, ref zamenjaniXY);
                            i = 0;
                            while (i < crte.Count)
                            {
                                if (zamenjaniXY == false)
                                    spriteBatch.Draw(dumyTexture, new Rectangle(crte[i].X, crte[i].Y, 1, 1), barve[i]);
                                else
                                    spriteBatch.Draw(dumyTexture, new Rectangle(crte[i].Y, crte[i].X, 1, 1), barve[i]);
                                i++;
                            }
                        }
                    }
                    spriteBatch.End();
                    spriteBatch.Begin();
                    velikiPoluRadij = 50;
                    trenutniSredisca = 0;
                    foreach (Polje trenutnoPolje in MojVmesnik.mojaIgra.mapa.polja)
                    {
                        spriteBatch.Draw(krogTekstura, new Rectangle(trenutnoPolje.sredina.X - velikiPoluRadij / 2 - 1, trenutnoPolje.sredina.Y - velikiPoluRadij / 2 - 1, velikiPoluRadij + 3, velikiPoluRadij + 3), Color.Black);
                        spriteBatch.Draw(krogTekstura, new Rectangle(trenutnoPolje.sredina.X - velikiPoluRadij / 2, trenutnoPolje.sredina.Y - velikiPoluRadij / 2, velikiPoluRadij + 1, velikiPoluRadij + 1), Color.Lerp( MojVmesnik.mojaIgra.igralci[trenutnoPolje.indexLastnika].barva,Color.White,0.2f));
                        string vojakoviSTRING = trenutnoPolje.steviloVojakov.ToString();
                        trenutniSredisca++;
                        spriteBatch.DrawString(pisava, vojakoviSTRING, new Vector2(trenutnoPolje.sredina.X - velikiPoluRadij / 2 + 8 * (3 - vojakoviSTRING.Length), trenutnoPolje.sredina.Y - velikiPoluRadij / 2 + 5), Color.Black);
                    }
                    spriteBatch.Draw(dumyTexture, new Rectangle(650, 0, 150, 480), MojVmesnik.mojaIgra.igralci[MojVmesnik.mojaIgra.naPotezi].barva);
                   
                    spriteBatch.DrawString(pisava, "Pogled\nna drzave", new Vector2(655, 40), Color.Black);
                    
                    spriteBatch.Draw(dumyTexture, new Rectangle(653, 442, 147, 30), Color.Black);
                    
                    spriteBatch.Draw(dumyTexture, new Rectangle(655, 444, 150, 26),Color.Lerp( MojVmesnik.mojaIgra.igralci[MojVmesnik.mojaIgra.naPotezi].barva,Color.White,0.45f));
                    spriteBatch.DrawString(pisava, "Nazaj", new Vector2(660, 436), Color.Black);
                    

                    spriteBatch.End();
                    break;
                case (kjeSem.konecIgre):

                    spriteBatch.Begin();
                    // The victory or defeat image is chosen by comparing player 0's colour with
                    // the colour picked in the settings.
                    if (MojVmesnik.mojaIgra.igralci[0].barva == MojVmesnik.mojeNastavitve.mojaBarva)
                    {
                        // Both result images are sized from the logo's dimensions minus 5, not
                        // from their own dimensions.
                        spriteBatch.Draw(zmagaTeX, new Rectangle(160, 0, logo.Width-5, logo.Height-5), Color.White);
                    }
                    else
                        spriteBatch.Draw(porazTeX, new Rectangle(160, 0, logo.Width - 5, logo.Height - 5), Color.White);
                    spriteBatch.End();
                    break;
                default:
                    // Reached only when trenutnaStran holds a screen value with no case above, and
                    // it ends the frame with an exception.
                    throw new Exception("emmm to se nebi smel zogodit...");
            }
            // base.Draw then draws any registered game components on top of this frame.
            base.Draw(gameTime);
        }
    }
}
