/*
 * Holds one instance of each game-wide service and asset that components reach through getters,
 * and drives the per-frame cycle. physUpdate steps physics, update runs updatables and scripts
 * scaled by game speed and then removes marked objects, and render draws the scene layers. Screen
 * helpers take positions laid out for a 1280x720 screen and scale them to the current viewport.
 * Save slots, settings and default save copies go through the SaveSystem as byte buffers, and each
 * read follows the field order its write used.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace ExcruciatingGuitarVoyage
{
	class GameResource
	{
        /// <summary>
        /// The light map draws on the light pass.
        /// </summary>
        public enum RenderLayers { eLevel_layer = 5 }
		private ContentManager m_contentManager;
        private GraphicsDevice m_graphicsDevice;

        /// <summary>
        /// Stepped from physUpdate, separately from the update manager.
        /// </summary>
        private PhysicsManager m_physicsManager = new PhysicsManager();
        private GameObjectManager m_objectManager;
        private PlayerManager m_playerManager;
        private SpriteBatch m_spriteBatch;
        /// <summary>
        /// Components register here in linkup; update() advances it only while the game is running.
        /// </summary>
        private UpdateManager m_updateManager = new UpdateManager();
        private LineTool m_lineTool;
        private VectorCharacterResource m_characterResource;
        private RenderScene m_renderScene;
        private SaveSystem m_saveSystem = new SaveSystem();
        private CurrentGameInfo m_currentGameInfo = new CurrentGameInfo();
        /// <summary>
        /// Index 0 is MainFont and 1 is LargerFont; the text methods add 3 to the index when the
        /// viewport is 1080 pixels high.
        /// </summary>
        private List<SpriteFont> m_fonts = new List<SpriteFont>();
        private AudioManager m_audioManager = new AudioManager();
        private PostProcess m_postProcess;
        /// <summary>
        /// While it plays, update writes the ramped effect level into its "Effect" variable.
        /// </summary>
        public Cue m_musicCue;
        /// <summary>
        /// Level sent to the cue; it moves toward m_musicEffectTarg by 25 per unit of dt in update,
        /// or jumps through setMusicEffect.
        /// </summary>
        private float m_musicEffect;
        private float m_musicEffectTarg;
        /// <summary>
        /// The constructor adds only the "objective" key; renderIcon with a key not in the
        /// dictionary throws KeyNotFoundException.
        /// </summary>
        private Dictionary<string, Texture2D> m_icons = new Dictionary<string, Texture2D>();
        private ScriptManager m_scriptManager;
        private Language m_language;
        public System.Random s_random = new System.Random();
        private VertexDeclaration m_vertexDeclaration;
        /// <summary>
        /// Four corners of a quad spanning -1 to 1 in X and Y, drawn by drawSquare.
        /// </summary>
        private VertexBuffer m_vertexBuffer; //-- Vertex 0
        private IndexBuffer m_indexBuffer; //--Index for Vertex 0
        private int m_vertexCount = 0;
        private int m_indexCount = 0;
        private BasicEffect m_effect;
        private InventoryManager m_inventoryManager;
        private Game m_game;
        private StateManager m_stateMan;
        private PelveNor m_pelveNor = new PelveNor();
        /// <summary>
        /// Drawn tinted and stretched as the translucent box behind text in renderTextShadow.
        /// </summary>
        private Texture2D m_blackTex;
        /// <summary>
        /// Set by save: true only when that call reached saveToFile and it reported success.
        /// </summary>
        public bool m_lastSaveWorked;
        /// <summary>
        /// save writes nothing unless this is set; it becomes the slot's first field and is reset
        /// to null after a write that did not throw.
        /// </summary>
        public string m_saveTitle;
        public int m_savePost;

		/// <summary>
		/// Builds the services, then the shared quad mesh and the BasicEffect used by drawSquare;
		/// fonts and textures load through the passed contentManager.
		/// </summary>
		public GameResource(ContentManager contentManager, GraphicsDevice graphicsDevice, Game g, StateManager stateMan)
		{
            m_game = g;
            m_stateMan = stateMan;
            m_playerManager = new PlayerManager(this);
            m_scriptManager = new ScriptManager(this);
            m_fonts.Add(contentManager.Load<SpriteFont>("fonts\\MainFont"));
            m_fonts.Add(contentManager.Load<SpriteFont>("fonts\\LargerFont"));
            m_blackTex = contentManager.Load<Texture2D>("data\\black11");
            m_language = new Language(this);
            m_icons["objective"] = contentManager.Load<Texture2D>("data\\gui_paper");
            m_contentManager = contentManager;
            m_graphicsDevice = graphicsDevice;
            m_spriteBatch = new SpriteBatch(m_graphicsDevice);
            m_objectManager = new GameObjectManager(this);
            m_lineTool = new LineTool(this);
            m_characterResource = new VectorCharacterResource(this);
            m_postProcess = new PostProcess(this);
            m_renderScene = new RenderScene(m_graphicsDevice, this);
            m_inventoryManager = new InventoryManager(this);

            // Four vertices and six indices make one quad from two triangles.
            m_vertexCount = 4;
            GraphicsDevice gDevice = getGraphicsDevice();
            m_vertexBuffer = new VertexBuffer(gDevice, typeof(VertexPositionTexture), m_vertexCount, BufferUsage.WriteOnly);
            m_indexBuffer = new IndexBuffer(gDevice, typeof(ushort), 6, BufferUsage.WriteOnly);

            // A half-extent of 1 gives a 2x2 quad centred on the origin, so drawSquare's size is
            // half the drawn width: size 3 covers 6 world units.
            Vector2 s = Vector2.One;
            float z = 0;

            VertexPositionTexture[] vertices = new VertexPositionTexture[m_vertexCount];
            vertices[0].Position = new Vector3(-s.X, -s.Y, z);
            // Texture coordinate (0,0) sits at the (-1,-1) corner and (1,1) at the (1,1) corner.
            vertices[0].TextureCoordinate = new Vector2(0, 0);
            vertices[1].Position = new Vector3(s.X, -s.Y, z);
            vertices[1].TextureCoordinate = new Vector2(1, 0);
            vertices[2].Position = new Vector3(s.X, s.Y, z);
            vertices[2].TextureCoordinate = new Vector2(1, 1);
            vertices[3].Position = new Vector3(-s.X, s.Y, z);
            vertices[3].TextureCoordinate = new Vector2(0, 1);

            m_vertexDeclaration = new VertexDeclaration(gDevice, VertexPositionTexture.VertexElements);
            ushort[] indices = new ushort[6];
            // Triangles 0-1-3 and 1-2-3 share the diagonal from corner 1 to corner 3 and together
            // cover the quad.
            indices[0] = 0;
            indices[1] = 1;
            indices[2] = 3;
            indices[3] = 1;
            indices[4] = 2;
            indices[5] = 3;

            m_vertexBuffer.SetData<VertexPositionTexture>(vertices);
            m_indexBuffer.SetData<ushort>(indices);
            // drawSquare divides this by 3 to get 2 triangles.
            m_indexCount = 6;

            m_effect = new BasicEffect(gDevice, null);
		}

		public ContentManager getContentManager()
		{
			return m_contentManager;
		}

		public GraphicsDevice getGraphicsDevice()
		{
			return m_graphicsDevice;
		}

        public GameObjectManager getGameObjectManager()
        {
            return m_objectManager;
        }

        public PlayerManager getPlayerManager()
        {
            return m_playerManager;
        }

        public UpdateManager getUpdateManager()
        {
            return m_updateManager;
        }

        public SpriteBatch getSpriteBatch()
        {
            return m_spriteBatch;
        }

        public LineTool getLineTool()
        {
            return m_lineTool;
        }

        public VectorCharacterResource getVectorCharacterResource()
        {
            return m_characterResource;
        }

        public SaveSystem getSaveSystem()
        {
            return m_saveSystem;
        }

        public CurrentGameInfo getCurrentGameInfo()
        {
            return m_currentGameInfo;
        }

        public SpriteFont getFont(int index)
        {
            return m_fonts[index];
        }

        public AudioManager getAudioManager()
        {
            return m_audioManager;
        }

        public ScriptManager getScriptManager()
        {
            return m_scriptManager;
        }

        public PostProcess getPostProcess()
        {
            return m_postProcess;
        }

        public Language getLanguage()
        {
            return m_language;
        }

        public InventoryManager getInventory()
        {
            return m_inventoryManager;
        }

        public Game getGame()
        {
            return m_game;
        }

        public StateManager getStateManager()
        {
            return m_stateMan;
        }

        public PelveNor getPelveNor()
        {
            return m_pelveNor;
        }

        /// <summary>
        /// Maps a point in the 1280x720 layout to the viewport: (640,360) on a 1920x1080 viewport
        /// becomes (960,540). X and Y scale separately, so the layout stretches when the viewport
        /// is not 16:9.
        /// </summary>
        public Vector2 rescale(Vector2 a)
        {
            Viewport vp = m_renderScene.getViewport();
            a.X = a.X / 1280.0f;
            a.Y = a.Y / 720.0f;
            a.X = a.X * vp.Width;
            a.Y = a.Y * vp.Height;
            return a;
        }

        /// <summary>
        /// Same mapping as the Vector2 overload, applied to position and size with each result
        /// truncated to int: X 100 on a 1920-wide viewport gives 150, and width 3 gives 4 (4.5
        /// truncated).
        /// </summary>
        public Rectangle rescale(Rectangle b)
        {
            Viewport vp = m_renderScene.getViewport();
            float yScale = (float)vp.Height / 720.0f;
            float xScale = (float)vp.Width / 1280.0f;

            b.X = (int)((float)b.X * xScale);
            b.Y = (int)((float)b.Y * yScale);

            b.Width = (int)((float)b.Width * xScale);
            b.Height = (int)((float)b.Height * yScale);

            return b;
        }

        public void renderTextShadow(int font, string text, Vector2 pos720, Color col, bool cAlign)
        {
            // Measured with the font and placed at the position that renderText uses, so the box
            // sits under the text at any viewport size.
            if (m_renderScene.getViewport().Height == 1080)
            {
                // Same font shift as renderText, so the measured box matches the drawn glyphs.
                font += 3;
            }
            Vector2 size = m_fonts[font].MeasureString(text);
            Vector2 pos = rescale(pos720);

            if (cAlign == false)
            {
                // The box starts 2 pixels left of the text and is 4 pixels wider, overhanging 2 on
                // each side; alpha 64 of 255 keeps it translucent.
                m_spriteBatch.Draw(m_blackTex, new Rectangle((int)pos.X-2, (int)pos.Y, (int)(size.X + 4), (int)size.Y), new Color(0, 0, 0, 64));
            }
            else
            {
                // Centring shifts the box by half the measured size, as renderText shifts centred
                // text.
                m_spriteBatch.Draw(m_blackTex, new Rectangle((int)pos.X-2 - (int)(size.X / 2), (int)pos.Y - (int)(size.Y / 2), (int)(size.X + 4), (int)size.Y), new Color(0, 0, 0, 64));
            }
        }

        /// <summary>
        /// With cAlign the given point becomes the text's centre, using half the measured size in
        /// viewport pixels.
        /// </summary>
        public void renderText(int font, string text, Vector2 pos720, Color col, bool cAlign)
        {
            // At 1080 pixels high, indices 0 and 1 become 3 and 4, so callers pass the index meant
            // for 720 and the larger face is picked here.
            if (m_renderScene.getViewport().Height == 1080)
            {
                font += 3;
            }
            Vector2 size = m_fonts[font].MeasureString(text);

            if (cAlign == false)
            {
                m_spriteBatch.DrawString(m_fonts[font], text, rescale(pos720), col);
            }
            else
            {
                m_spriteBatch.DrawString(m_fonts[font], text, rescale(pos720) - (size*0.5f), col);
            }
        }

        /// <summary>
        /// Like renderText, but keeps the text horizontally inside a band from 9% to 91% of the
        /// viewport width (115.2 and 1164.8 of 1280).
        /// </summary>
        public void renderTextSafe(int font, string text, Vector2 pos720, Color col, bool cAlign)
        {
            Viewport vp = m_renderScene.getViewport();

            if (vp.Height == 1080)
            {
                font += 3;
            }

            float right = rescale(new Vector2(1164.8f, 0)).X;
            float left = rescale(new Vector2(115.2f, 0)).X;

            Vector2 r = rescale(pos720);
            Vector2 size = m_fonts[font].MeasureString(text);

            if (cAlign == true)
            {
                r.X = r.X - (size.X / 2);
            }

            // The text is pulled left first so it ends at the right edge. The left clamp then
            // wins, so text wider than the band starts at the left edge and runs past the right.
            // On a 1280-wide viewport, text 200 wide at X 1100 moves to 964.8.
            if (r.X + size.X > right)
            {
                r.X = right - size.X;
            }

            if (r.X < left)
            {
                r.X = left;
            }

            m_spriteBatch.DrawString(m_fonts[font], text, r, col);
        }

        /// <summary>
        /// Position and size both scale from the 720 layout, so icons stretch with the viewport.
        /// </summary>
        public void renderIcon(string icon, Vector2 pos720, Vector2 size720, Color col)
        {
            Vector2 pos = rescale(pos720);
            Vector2 size = rescale(size720);
            m_spriteBatch.Draw(m_icons[icon], new Rectangle((int)pos.X, (int)pos.Y, (int)size.X, (int)size.Y), col);
        }

        /// <summary>
        /// Same as renderIcon, but takes the texture directly and skips the dictionary lookup.
        /// </summary>
        public void renderIconTex(Texture2D tex, Vector2 pos720, Vector2 size720, Color col)
        {
            Vector2 pos = rescale(pos720);
            Vector2 size = rescale(size720);
            m_spriteBatch.Draw(tex, new Rectangle((int)pos.X, (int)pos.Y, (int)size.X, (int)size.Y), col);
        }

        public PhysicsManager getPhysicsManager()
        {
            return m_physicsManager;
        }

        public RenderScene getRenderScene()
        {
            return m_renderScene;
        }

        /// <summary>
        /// Negative dt is clamped to 0 before being scaled by game speed, and physics does not
        /// advance while the game is not running.
        /// </summary>
        public void physUpdate(float dt)
        {
            float realDt = System.Math.Max(dt, 0);
            float gameSpeed = m_currentGameInfo.getGameSpeed();

            if (m_currentGameInfo.m_running)
            {
                m_physicsManager.update(realDt * gameSpeed);
            }
        }

        public void update(float dt)
        {
            // These per-frame counters in GameObjectManager start from zero on each update.
            GameObjectManager.s_numSearches = 0;
            GameObjectManager.s_numSpawns = 0;

            float gameSpeed = m_currentGameInfo.getGameSpeed();
            float realDt = System.Math.Max(dt, 0);

            //---Update
            if (m_currentGameInfo.m_running)
            {
                // Updatables and scripts get dt scaled by game speed and run only while the game
                // is running; the steps after this block run even when it is not.
                m_updateManager.update(dt * gameSpeed);
                m_scriptManager.run(dt*gameSpeed);
            }
            
            // Runs after updates and scripts, so objects marked for delete this frame, for example
            // through markForDelete, are removed within the same update.
            m_objectManager.removeMarked();
            m_postProcess.update(dt);
            m_audioManager.update(m_renderScene.getCamera());

            // Ramps the level toward its target by 25 per unit of dt and clamps at the target so
            // it does not overshoot: going from 0 toward 50 with dt 0.5, it reads 12.5 after one
            // update.
            if (m_musicEffectTarg > m_musicEffect)
            {
                m_musicEffect += dt * 25.0f;
                if (m_musicEffectTarg < m_musicEffect)
                {
                    m_musicEffect = m_musicEffectTarg;
                }
            }
            if (m_musicEffectTarg < m_musicEffect)
            {
                m_musicEffect -= dt * 25.0f;
                if (m_musicEffectTarg > m_musicEffect)
                {
                    m_musicEffect = m_musicEffectTarg;
                }
            }

            // The level reaches the cue only while it is playing; the ramp continues either way.
            if (m_musicCue != null && m_musicCue.IsPlaying == true)
            {
                m_musicCue.SetVariable("Effect", m_musicEffect);
            }
        }

        /// <summary>
        /// Jumps the level at once; the ramp in update carries on from here toward the target.
        /// </summary>
        public void setMusicEffect(float eff)
        {
            m_musicEffect = eff;
        }

        /// <summary>
        /// Sets only the target; update moves the level toward it over the following frames.
        /// </summary>
        public void setMusicEffectTarg(float targ)
        {
            m_musicEffectTarg = targ;
        }

        /// <summary>
        /// Line scaling is computed from the camera before any layer draws. Layers 0 to 5 draw only
        /// while m_rendering is set, and layer 6 draws every frame.
        /// </summary>
        public void render()
        {
            m_lineTool.calculateLineScalar(m_renderScene.getCamera());
            if (m_currentGameInfo.m_rendering)
            {
                m_renderScene.render(0, 2); //- Normal lighting onto FBO
            }
            if (m_currentGameInfo.m_rendering)
            {
                m_renderScene.render(3, 5); //- From here its all unlit (HUD is unlit so its ok to put it in here)
            }
            m_renderScene.render(6, 6); //-- Post Processing
        }

        /// <summary>
        /// Copies a file from Content\def_saves into the save system under the same filename,
        /// reading the whole file into memory first.
        /// </summary>
        public void saveCopy(string filename)
        {
            MemoryStream memoryStream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(memoryStream);
            FileStream sourceFile = new FileStream("Content\\def_saves\\"+filename, FileMode.Open, FileAccess.Read);
            BinaryReader reader = new BinaryReader(sourceFile);
            // The buffer is sized to the whole file, which is read in one call.
            byte[] buffer = new byte[sourceFile.Length];
            reader.Read(buffer, 0, (int)sourceFile.Length);
            sourceFile.Close();
            writer.Write(buffer);

            m_saveSystem.saveToFile(filename, new SaveSystemBuffer(memoryStream));
        }

        /// <summary>
        /// The settings layout is the low-detail flag followed by the objective list, and
        /// loadSettings reads them in that order; any exception is swallowed.
        /// </summary>
        public void saveSettings()
        {
            try
            {
                MemoryStream memoryStream = new MemoryStream();
                BinaryWriter writer = new BinaryWriter(memoryStream);
                writer.Write(m_postProcess.isLowDetail());
                ComponentObjectiveList.serialise(writer);
                m_saveSystem.saveToFile("egv_set.dat", new SaveSystemBuffer(memoryStream));
            }
            catch
            {

            }
        }

        /// <summary>
        /// A missing file (null buffer) leaves the current settings unchanged.
        /// </summary>
        public void loadSettings()
        {
            try
            {
                SaveSystemBuffer ssb = m_saveSystem.loadFile("egv_set.dat");
                if (ssb != null)
                {
                    MemoryStream ms = ssb.toMemoryStream();
                    BinaryReader reader = new BinaryReader(ms);
                    bool lowPP = reader.ReadBoolean();

                    m_postProcess.setPP(lowPP);
                    ComponentObjectiveList.deserialise(reader);
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Writes a slot as title, script variables, inventory, game info and objective list, in
        /// the order load and getTitle read them. The file name is "egv" plus post plus ".dat", so
        /// post "2" gives egv2.dat.
        /// </summary>
        public void save(string post)
        {
            // Reset first so the flag reflects only this call, including when no title is set and
            // nothing is written.
            m_lastSaveWorked = false;
            if (m_saveTitle != null)
            {
                try
                {
                    MemoryStream memoryStream = new MemoryStream();
                    BinaryWriter writer = new BinaryWriter(memoryStream);

                    writer.Write(m_saveTitle);
                    GlobalScriptVariables.serialise(writer);
                    m_inventoryManager.serialise(writer);
                    m_currentGameInfo.serialise(writer);
                    ComponentObjectiveList.serialise(writer);

                    m_lastSaveWorked = m_saveSystem.saveToFile("egv" + post + ".dat", new SaveSystemBuffer(memoryStream));
                    // Cleared so the next save needs a fresh title; skipped if anything above
                    // threw.
                    m_saveTitle = null;
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// Reads only the first field of a slot, so titles can be shown without loading the rest;
        /// returns null for a missing or unreadable file.
        /// </summary>
        public string getTitle(string post)
        {
            try
            {
                SaveSystemBuffer ssb = m_saveSystem.loadFile("egv" + post + ".dat");
                if (ssb != null)
                {
                    MemoryStream ms = ssb.toMemoryStream();
                    BinaryReader reader = new BinaryReader(ms);
                    return reader.ReadString();
                }
            }
            catch
            {

            }
            return null;
        }

        /// <summary>
        /// Reads the fields in the order save wrote them, reading and dropping the title to reach
        /// the rest. A missing file returns without changing game state.
        /// </summary>
        public void load(string post)
        {
            try
            {
                SaveSystemBuffer ssb = m_saveSystem.loadFile("egv" + post + ".dat");
                if (ssb != null)
                {
                    MemoryStream ms = ssb.toMemoryStream();
                    BinaryReader reader = new BinaryReader(ms);
                    reader.ReadString();
                    GlobalScriptVariables.deserialise(reader);
                    m_inventoryManager.deserialise(reader);
                    m_currentGameInfo.deserialise(reader);
                    ComponentObjectiveList.deserialise(reader);
                }
            }
            catch
            {
                // A save that cannot be read whole leaves nothing half-loaded: the game starts
                // clean, as a new game does.
                clearGame();
            }
        }

        /// <summary>
        /// Forgets all of the game played: its level, script variables, objectives and items.
        /// </summary>
        public void clearGame()
        {
            m_currentGameInfo.clear();
            GlobalScriptVariables.clear();
            ComponentObjectiveList.clear();
            m_inventoryManager.clear();
        }

        /// <summary>
        /// Drops the Z of pos and scales uniformly, with Z scale 1.
        /// </summary>
        public void drawSquare(Vector3 pos, float angle, float size, Camera c, Texture2D tex, Color col)
        {
            drawSquare(new Vector2(pos.X, pos.Y), angle, new Vector3(size, size, 1), c, tex, col);
        }

        public void drawSquare(Vector2 pos, float angle, float size, Camera c, Texture2D tex, Color col)
        {
            drawSquare(pos, angle, new Vector3(size, size, 1), c, tex, col);
        }

        /// <summary>
        /// Draws the shared 2x2 quad as a textured square in world space through the given camera,
        /// tinted by col and faded by its alpha.
        /// </summary>
        public void drawSquare(Vector2 pos, float angle, Vector3 size, Camera c, Texture2D tex, Color col)
        {
            if (m_effect == null)
            {
                return;
            }

            GraphicsDevice gDevice = getGraphicsDevice();
            // Scales, then rotates about the quad's centre, then moves to pos; rotating after the
            // translation would swing the quad around the world origin.
            Matrix world = Matrix.CreateScale(size) * Matrix.CreateRotationZ(angle) * Matrix.CreateTranslation(new Vector3(pos, 0));
            m_effect.View = c.getView();
            m_effect.Projection = c.getProjection(getRenderScene().getViewport().AspectRatio);
            m_effect.World = world;

            // Clamping stops texels from the opposite edge bleeding in where sampling runs off the
            // texture.
            gDevice.SamplerStates[0].AddressU = TextureAddressMode.Clamp;
            gDevice.SamplerStates[0].AddressV = TextureAddressMode.Clamp;

            gDevice.VertexDeclaration = m_vertexDeclaration;
            gDevice.Vertices[0].SetSource(m_vertexBuffer, 0, VertexPositionTexture.SizeInBytes);
            gDevice.Indices = m_indexBuffer;

            m_effect.Texture = tex;
            m_effect.TextureEnabled = true;
            m_effect.DiffuseColor = col.ToVector3();
            // Alpha 0-255 becomes 0-1, so A 128 gives about 0.5.
            m_effect.Alpha = col.A / 255.0f;

            m_effect.Begin();
            EffectPass pass = m_effect.CurrentTechnique.Passes[0];
            pass.Begin();

            // 6 indices divided by 3 gives 2 triangles over the 4 vertices.
            gDevice.DrawIndexedPrimitives(PrimitiveType.TriangleList, 0, 0, m_vertexCount, 0, m_indexCount / 3);

            pass.End();
            m_effect.End();

            // Unbinds the quad buffers so they are not left on the device after this draw.
            gDevice.Vertices[0].SetSource(null, 0, 0);
            gDevice.Indices = null;
        }
	}
}
