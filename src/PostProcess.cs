/*
 * Composites a frame drawn in separate layers into the back buffer. Callers bracket each layer's
 * drawing with preFrame, which binds and clears a fixed 1280x720 target for that layer number and
 * marks it in doneLayers, and postFrame; when postFrame gets layer 6 it composites the marked
 * layers, letterboxed to 16:9, then clears the marks. Two paths exist: a standard one with shader
 * effects and a resolve-and-redraw final pass, and a simple one that multiplies by the light layer
 * through blend states. A fade value, eased toward its target by update, scales the colors, and
 * mode changes from setPP are held until the layer-6 composite is done.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ExcruciatingGuitarVoyage
{
    class PostProcess
    {
        /// <summary>
        /// Size of every layer target and of the depth buffer, fixed at 1280x720 whatever the back
        /// buffer size; the composite scales the layers to the viewport.
        /// </summary>
        private int m_width;
        private int m_height;

        private Effect m_vignetteEffect;
        private Effect m_shadowEffect;
        private Effect m_finalEffect;

        private GameResource m_gameResource;

        /// <summary>
        /// One target per layer: preFrame binds sky for layer 0, bg for 1, game for 2, light for 5
        /// and overlay for 6.
        /// </summary>
        private RenderTarget2D m_sky;
        private RenderTarget2D m_bg;
        private RenderTarget2D m_game;
        private RenderTarget2D m_light;
        private RenderTarget2D m_overlay;

        /// <summary>
        /// Copy of the back buffer, sized from the presentation parameters, used as the source of
        /// the final effect pass in the standard path.
        /// </summary>
        private ResolveTexture2D m_backBuffer;
        private DepthStencilBuffer m_depthBuffer;

        /// <summary>
        /// Scales RGB in the simple path and is passed to the shaders as Fade in the standard path;
        /// update moves it toward m_fadeTarget.
        /// </summary>
        private float m_fade;
        private float m_fadeTarget;
        /// <summary>
        /// m_simpleMode is the mode in use; m_setSimpleMode is the requested one, copied over only
        /// after a layer-6 composite so preFrame and doPost in one frame follow the same path.
        /// </summary>
        private bool m_simpleMode;
        private bool m_setSimpleMode;

        private bool m_isPaused;

        /// <summary>
        /// Indexed by layer number 0 to 6; set by preFrame and cleared all at once by doPost, so a
        /// layer drawn in a frame with no layer-6 postFrame stays marked into the next composite.
        /// </summary>
        private bool[] doneLayers = new bool[7];

        /// <summary>
        /// m_prevActive is the game's active flag at the last postFrame; m_autoSwitched records
        /// that simple mode was forced by a failed resolve, so it can be undone when the game
        /// becomes active again.
        /// </summary>
        private bool m_prevActive;
        private bool m_autoSwitched;

        public PostProcess(GameResource gr)
        {
            m_gameResource = gr;

            m_width = 1280;
            m_height = 720;
            // All layer targets use the back buffer format and PreserveContents, so a target's
            // pixels survive switching to another target during the frame.
            m_sky = new RenderTarget2D(
                m_gameResource.getGraphicsDevice(), m_width, m_height, 1,
                m_gameResource.getGraphicsDevice().PresentationParameters.BackBufferFormat,
                RenderTargetUsage.PreserveContents);
            m_bg = new RenderTarget2D(
                m_gameResource.getGraphicsDevice(), m_width, m_height, 1,
                m_gameResource.getGraphicsDevice().PresentationParameters.BackBufferFormat,
                RenderTargetUsage.PreserveContents);
            m_game = new RenderTarget2D(
                m_gameResource.getGraphicsDevice(), m_width, m_height, 1,
                m_gameResource.getGraphicsDevice().PresentationParameters.BackBufferFormat,
                RenderTargetUsage.PreserveContents);
            m_light = new RenderTarget2D(
                m_gameResource.getGraphicsDevice(), m_width, m_height, 1,
                m_gameResource.getGraphicsDevice().PresentationParameters.BackBufferFormat,
                RenderTargetUsage.PreserveContents);
            m_overlay = new RenderTarget2D(
                m_gameResource.getGraphicsDevice(), m_width, m_height, 1,
                m_gameResource.getGraphicsDevice().PresentationParameters.BackBufferFormat,
                RenderTargetUsage.PreserveContents);

            // Must come after m_sky is created, because the depth buffer copies its multisample
            // settings.
            resetBackBufferTarg();

            m_vignetteEffect = m_gameResource.getContentManager().Load<Effect>("gfx\\Vignette");
            m_shadowEffect = m_gameResource.getContentManager().Load<Effect>("gfx\\Shadow");
            m_finalEffect = m_gameResource.getContentManager().Load<Effect>("gfx\\Final");
        }

        /// <summary>
        /// While paused, update leaves the fade where it is.
        /// </summary>
        public void pause()
        {
            m_isPaused = true;
        }
        public void resume()
        {
            m_isPaused = false;
        }

        /// <summary>
        /// Recreates the resolve texture at the current back buffer size and the depth buffer at
        /// the fixed layer size with m_sky's multisampling, so the depth buffer matches the targets
        /// it is bound with; doPostStandard also calls this after a failed resolve.
        /// </summary>
        public void resetBackBufferTarg()
        {
            // The targets made before are freed as they are replaced.
            if (m_backBuffer != null)
            {
                m_backBuffer.Dispose();
                // Both are created together below, so a non-null m_backBuffer means m_depthBuffer
                // is set too.
                m_depthBuffer.Dispose();
            }
            m_backBuffer = new ResolveTexture2D(
                m_gameResource.getGraphicsDevice(),
                m_gameResource.getGraphicsDevice().PresentationParameters.BackBufferWidth,
                m_gameResource.getGraphicsDevice().PresentationParameters.BackBufferHeight,
                1, m_gameResource.getGraphicsDevice().PresentationParameters.BackBufferFormat);
            m_depthBuffer = new DepthStencilBuffer(m_gameResource.getGraphicsDevice(), m_width, m_height, DepthFormat.Depth24Stencil8,
                m_sky.MultiSampleType, m_sky.MultiSampleQuality);
        }

        public void render(Camera c)
        {

        }

        /// <summary>
        /// update moves m_fade toward this value over time, while setFade jumps to a value at once.
        /// </summary>
        public void setFadeTarget(float targ)
        {
            m_fadeTarget = targ;
        }
        public float getFade()
        {
            return m_fade;
        }
        public void setFade(float fade)
        {
            m_fade = fade;
        }

        /// <summary>
        /// Binds and clears the target for a layer before the caller draws it; in simple mode only
        /// layers 0, 5 and 6 get a target, and for any other layer number the target bound before
        /// stays bound. The light layer is cleared to dark gray in simple mode, so unlit areas keep
        /// 32/255 of their brightness when multiplied, but to black in standard mode.
        /// </summary>
        public void preFrame(int layer)
        {
            GraphicsDevice gd = m_gameResource.getGraphicsDevice();

            // The depth buffer matches the 1280x720 targets, so it is bound on every call; depth
            // testing is then turned off in both modes.
            gd.DepthStencilBuffer = m_depthBuffer;
            if (m_simpleMode)
            {
                gd.RenderState.DepthBufferEnable = false;
                if (layer == 0)
                {
                    gd.SetRenderTarget(0, m_sky);
                    gd.Clear(Color.Black);
                    this.doneLayers[0] = true;
                }
                else if (layer == 5)
                {
                    gd.SetRenderTarget(0, m_light);
                    gd.Clear(new Color(32, 32, 32, 255));
                    this.doneLayers[5] = true;
                }
                else if (layer == 6)
                {
                    gd.SetRenderTarget(0, m_overlay);
                    gd.Clear(Color.TransparentBlack);
                    this.doneLayers[6] = true;
                }
            }
            else
            {
                gd.RenderState.DepthBufferEnable = false;
                if (layer == 0)
                {
                    gd.SetRenderTarget(0, m_sky);
                    gd.Clear(Color.Black);
                    this.doneLayers[0] = true;
                }
                else if (layer == 1)
                {
                    gd.SetRenderTarget(0, m_bg);
                    // Transparent clears let the bg and game layers be alpha-blended over what
                    // lies beneath them.
                    gd.Clear(Color.TransparentWhite);
                    this.doneLayers[1] = true;
                }
                else if (layer == 2)
                {
                    gd.SetRenderTarget(0, m_game);
                    gd.Clear(Color.TransparentWhite);
                    this.doneLayers[2] = true;
                }
                else if (layer == 5)
                {
                    gd.SetRenderTarget(0, m_light);
                    gd.Clear(new Color(0, 0, 0, 255));
                    this.doneLayers[5] = true;
                }
                else if (layer == 6)
                {
                    gd.SetRenderTarget(0, m_overlay);
                    gd.Clear(Color.TransparentBlack);
                    this.doneLayers[6] = true;
                }
            }
        }

        /// <summary>
        /// A variant of the standard composite with no resolve pass and no overlay, in which the
        /// fade drives the effect parameters: tint scales all four channels of col by m_fade, and
        /// boost and Fade run from 0.2 at fade 1 down to -1.0 at fade 0.
        /// </summary>
        private void doPostX360(Color col)
        {
            float w;
            float h;
            float yOff;
            Color tint;

            GraphicsDevice gd = m_gameResource.getGraphicsDevice();

            gd.SetRenderTarget(0, null);
            gd.DepthStencilBuffer = null;

            gd.Clear(Color.Black);

            Viewport vp = m_gameResource.getGraphicsDevice().Viewport;
            w = vp.Width;
            // The image keeps 16:9 at full viewport width and is centered vertically; a 1280x1024
            // viewport gives h 720 and yOff 152, and a viewport wider than 16:9 gives a negative
            // yOff that crops top and bottom.
            h = w * (9.0f / 16.0f);
            yOff = (m_gameResource.getGraphicsDevice().Viewport.Height - h) / 2.0f;

            tint = new Color((byte)(col.R * m_fade), (byte)(col.G * m_fade), (byte)(col.B * m_fade), (byte)(col.A * m_fade));


            if (doneLayers[0])
            {
                m_gameResource.getSpriteBatch().Begin();
                m_gameResource.getSpriteBatch().Draw(m_sky.GetTexture(), new Rectangle(0, (int)yOff, (int)w, (int)h), tint);
                m_gameResource.getSpriteBatch().End();
            }

            if (doneLayers[1])
            {
                m_gameResource.getSpriteBatch().Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Immediate, SaveStateMode.None);
                if (m_vignetteEffect != null)
                {
                    m_vignetteEffect.Parameters["boost"].SetValue(0.2f - ((1f - m_fade) * (0.3f * 4f)));
                    m_vignetteEffect.Begin();
                    m_vignetteEffect.CurrentTechnique.Passes[0].Begin();
                }

                // Binds the light layer to sampler 1, for the effect to sample alongside the
                // sprite texture in sampler 0.
                gd.Textures[1] = m_light.GetTexture();

                m_gameResource.getSpriteBatch().Draw(m_bg.GetTexture(), new Rectangle(0, (int)yOff, (int)w, (int)h), tint);
                m_gameResource.getSpriteBatch().End();
                if (m_vignetteEffect != null)
                {
                    m_vignetteEffect.CurrentTechnique.Passes[0].End();
                    m_vignetteEffect.End();
                }


                m_gameResource.getSpriteBatch().Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Immediate, SaveStateMode.None); 
                if (m_shadowEffect != null)
                {   
                    m_shadowEffect.Parameters["Fade"].SetValue(0.2f - ((1f - m_fade) * (0.3f * 4f)));
                    m_shadowEffect.Begin();
                    m_shadowEffect.CurrentTechnique.Passes[0].Begin();
                }

                gd.Textures[1] = m_bg.GetTexture();

                // The game layer is drawn again in half-transparent black, with bg bound to
                // sampler 1 for the shadow effect.
                m_gameResource.getSpriteBatch().Draw(m_game.GetTexture(), new Rectangle(0, (int)yOff, (int)w, (int)h), new Color(0, 0, 0, 128));
                m_gameResource.getSpriteBatch().End();
                if (m_shadowEffect != null)
                {
                    m_shadowEffect.CurrentTechnique.Passes[0].End();
                    m_shadowEffect.End();
                }


                m_gameResource.getSpriteBatch().Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Immediate, SaveStateMode.None);
                if (m_vignetteEffect != null)
                {
                    // boost is fade minus 1 here: 0 at full fade and -1 at fade 0.
                    m_vignetteEffect.Parameters["boost"].SetValue(0f - (1f - m_fade));
                    m_vignetteEffect.Begin();
                    m_vignetteEffect.CurrentTechnique.Passes[0].Begin();
                }

                gd.Textures[1] = m_light.GetTexture();

                m_gameResource.getSpriteBatch().Draw(m_game.GetTexture(), new Rectangle(0, (int)yOff, (int)w, (int)h), tint);
                m_gameResource.getSpriteBatch().End();
                if (m_vignetteEffect != null)
                {
                    m_vignetteEffect.CurrentTechnique.Passes[0].End();
                    m_vignetteEffect.End();
                }
            }
        }
        /// <summary>
        /// Chooses the path from the mode in use, then clears every layer mark so the next frame
        /// starts empty.
        /// </summary>
        private void doPost(Color col)
        {
            if (m_simpleMode)
            {
                doPostMinimal(col);
            }
            else
            {
                doPostStandard(col);
            }
            this.doneLayers[0] = false;
            this.doneLayers[1] = false;
            this.doneLayers[2] = false;
            this.doneLayers[3] = false;
            this.doneLayers[4] = false;
            this.doneLayers[5] = false;
            this.doneLayers[6] = false;
        }

        /// <summary>
        /// Composites without shaders: the sky, then the light layer multiplied into it, then the
        /// sky again at low alpha, then the overlay.
        /// </summary>
        private void doPostMinimal(Color col)
        {
            float w;
            float h;
            float yOff;

            GraphicsDevice gd = m_gameResource.getGraphicsDevice();

            // Fade scales RGB only and alpha stays as given; with fade 0.5 and white, each channel
            // becomes 127.
            col.R = (byte)MathHelper.Clamp(col.R * m_fade, 0, 255);
            col.G = (byte)MathHelper.Clamp(col.G * m_fade, 0, 255);
            col.B = (byte)MathHelper.Clamp(col.B * m_fade, 0, 255);

            gd.SetRenderTarget(0, null);
            gd.DepthStencilBuffer = null;

            gd.Clear(Color.Black);

            Viewport vp = m_gameResource.getGraphicsDevice().Viewport;
            w = vp.Width;
            h = w * (9.0f / 16.0f);
            yOff = (m_gameResource.getGraphicsDevice().Viewport.Height - h) / 2.0f;

            if (doneLayers[0])
            {
                m_gameResource.getSpriteBatch().Begin();
                // The destination width is the back buffer width rather than w, and the source
                // rectangle takes the whole 1280x720 target.
                m_gameResource.getSpriteBatch().Draw(m_sky.GetTexture(), new Rectangle(0, (int)yOff, m_gameResource.getGraphicsDevice().PresentationParameters.BackBufferWidth,
                    (int)h), new Rectangle(0, 0, m_width, m_height), col);
                m_gameResource.getSpriteBatch().End();
            }
            if (doneLayers[5])
            {
                // With Immediate sort mode, render states set after Begin apply to the draw, so
                // the blend factors are changed after Begin and restored after End. Zero and
                // SourceColor make the result dest times light, a multiply: a light texel of mid
                // gray about halves the sky beneath it.
                Blend bs = m_gameResource.getGraphicsDevice().RenderState.SourceBlend;
                Blend bd = m_gameResource.getGraphicsDevice().RenderState.DestinationBlend;
                m_gameResource.getSpriteBatch().Begin(SpriteBlendMode.AlphaBlend,
                    SpriteSortMode.Immediate, SaveStateMode.None);
                m_gameResource.getGraphicsDevice().RenderState.SourceBlend = Blend.Zero;
                m_gameResource.getGraphicsDevice().RenderState.DestinationBlend = Blend.SourceColor;
                m_gameResource.getSpriteBatch().Draw(m_light.GetTexture(), new Rectangle(0, (int)yOff, m_gameResource.getGraphicsDevice().PresentationParameters.BackBufferWidth,
                    (int)h), new Rectangle(0, 0, m_width, m_height),
                    new Color((byte)255, (byte)255, (byte)255, (byte)255));
                m_gameResource.getSpriteBatch().End();
                m_gameResource.getGraphicsDevice().RenderState.SourceBlend = bs;
                m_gameResource.getGraphicsDevice().RenderState.DestinationBlend = bd;
            }
            if (doneLayers[0])
            {
                m_gameResource.getSpriteBatch().Begin();
                // The sky is laid over again at alpha 64, about a quarter, lifting the multiplied
                // result partly back toward the unlit sky.
                m_gameResource.getSpriteBatch().Draw(m_sky.GetTexture(), new Rectangle(0, (int)yOff, m_gameResource.getGraphicsDevice().PresentationParameters.BackBufferWidth,
                    (int)h), new Rectangle(0, 0, m_width, m_height), new Color(col, (byte)64));
                m_gameResource.getSpriteBatch().End();
            }
            if (doneLayers[6])
            {
                m_gameResource.getSpriteBatch().Begin();
                m_gameResource.getSpriteBatch().Draw(m_overlay.GetTexture(), new Rectangle(0, (int)yOff, m_gameResource.getGraphicsDevice().PresentationParameters.BackBufferWidth,
                    (int)h), new Rectangle(0, 0, m_width, m_height), Color.White);
                m_gameResource.getSpriteBatch().End();
            }
        }

        /// <summary>
        /// Draws the sky, then the bg, a shadow pass and the game layer through effects, resolves
        /// that image and redraws it full-screen through the final effect, then draws the overlay
        /// on top; the resolve and final pass run only when layer 1 was drawn.
        /// </summary>
        private void doPostStandard(Color col)
        {
            float w;
            float h;
            float yOff;

            GraphicsDevice gd = m_gameResource.getGraphicsDevice();

            gd.SetRenderTarget(0, null);
            gd.DepthStencilBuffer = null;

            gd.Clear(Color.Black);

            Viewport vp = m_gameResource.getGraphicsDevice().Viewport;
            w = vp.Width;
            h = w * (9.0f / 16.0f);
            yOff = (m_gameResource.getGraphicsDevice().Viewport.Height - h) / 2.0f;

            if (doneLayers[0])
            {
                m_gameResource.getSpriteBatch().Begin();
                m_gameResource.getSpriteBatch().Draw(m_sky.GetTexture(), new Rectangle(0, (int)yOff, (int)w, (int)h), col);
                m_gameResource.getSpriteBatch().End();
            }

            if (doneLayers[1])
            {
                m_gameResource.getSpriteBatch().Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Immediate, SaveStateMode.None);
                if (m_vignetteEffect != null)
                {
                    // boost is not set before this pass, so it keeps the value last set on the
                    // effect.
                    m_vignetteEffect.Begin();
                    m_vignetteEffect.CurrentTechnique.Passes[0].Begin();
                }

                gd.Textures[1] = m_light.GetTexture();

                m_gameResource.getSpriteBatch().Draw(m_bg.GetTexture(), new Rectangle(0, (int)yOff, (int)w, (int)h), col);
                m_gameResource.getSpriteBatch().End();
                if (m_vignetteEffect != null)
                {
                    m_vignetteEffect.CurrentTechnique.Passes[0].End();
                    m_vignetteEffect.End();
                }


                m_gameResource.getSpriteBatch().Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Immediate, SaveStateMode.None);
                if (m_shadowEffect != null)
                {
                    // Fade here is m_fade itself, not the shifted value that doPostX360 passes.
                    m_shadowEffect.Parameters["Fade"].SetValue(m_fade);
                    m_shadowEffect.Begin();
                    m_shadowEffect.CurrentTechnique.Passes[0].Begin();
                }

                gd.Textures[1] = m_bg.GetTexture();

                m_gameResource.getSpriteBatch().Draw(m_game.GetTexture(), new Rectangle(0, (int)yOff, (int)w, (int)h), new Color(0, 0, 0, 128));
                m_gameResource.getSpriteBatch().End();
                if (m_shadowEffect != null)
                {
                    m_shadowEffect.CurrentTechnique.Passes[0].End();
                    m_shadowEffect.End();
                }


                m_gameResource.getSpriteBatch().Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Immediate, SaveStateMode.None);
                if (m_vignetteEffect != null)
                {
                    m_vignetteEffect.Parameters["boost"].SetValue(0);
                    m_vignetteEffect.Begin();
                    m_vignetteEffect.CurrentTechnique.Passes[0].Begin();
                }

                gd.Textures[1] = m_light.GetTexture();

                m_gameResource.getSpriteBatch().Draw(m_game.GetTexture(), new Rectangle(0, (int)yOff, (int)w, (int)h), col);
                m_gameResource.getSpriteBatch().End();
                if (m_vignetteEffect != null)
                {
                    m_vignetteEffect.CurrentTechnique.Passes[0].End();
                    m_vignetteEffect.End();
                }


                // Copies the composite so far into m_backBuffer. If that throws, the texture is
                // recreated at the current back buffer size and the copy retried; if that also
                // fails, simple mode is requested and flagged as automatic, taking effect after
                // this composite and reverted in postFrame once the game becomes active again.
                try
                {
                    m_gameResource.getGraphicsDevice().ResolveBackBuffer(m_backBuffer);
                }
                catch
                {
                    try
                    {
                        resetBackBufferTarg();
                        m_gameResource.getGraphicsDevice().ResolveBackBuffer(m_backBuffer);
                    }
                    catch
                    {
                        m_autoSwitched = true;
                        setPP(true);
                    }
                }
                // The back buffer is cleared and the resolved copy drawn back over it through the
                // final effect.
                m_gameResource.getGraphicsDevice().Clear(Color.Black);
                m_gameResource.getSpriteBatch().Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Immediate, SaveStateMode.None);
                float ratio = 1.0f;
                try
                {
                    // YMult is 4/3 divided by the back buffer's aspect: 1280x720 gives 0.75 and
                    // 1024x768 gives 1. If reading the size throws, 1 is kept.
                    ratio = (4.0f / 3.0f) / ((float)m_backBuffer.Width / (float)m_backBuffer.Height);
                }
                catch { }

                if (m_finalEffect != null)
                {
                    m_finalEffect.Begin();
                    m_finalEffect.Parameters["Fade"].SetValue(m_fade);
                    m_finalEffect.Parameters["YMult"].SetValue(ratio);
                    m_finalEffect.CurrentTechnique.Passes[0].Begin();
                }
                // The light layer goes to sampler 1 for the final effect as well.
                gd.Textures[1] = m_light.GetTexture();

                m_gameResource.getSpriteBatch().Draw(m_backBuffer,
                    new Rectangle(0, 0, m_gameResource.getGraphicsDevice().PresentationParameters.BackBufferWidth,
                    m_gameResource.getGraphicsDevice().PresentationParameters.BackBufferHeight),
                    col);
                m_gameResource.getSpriteBatch().End();
                if (m_finalEffect != null)
                {
                    m_finalEffect.CurrentTechnique.Passes[0].End();
                    m_finalEffect.End();
                }
            }

            // The overlay is drawn four times in half-transparent black, shifted 2 pixels left,
            // right, up and down, then once in col on top, which rings its shapes with a dark
            // outline.
            if (doneLayers[6])
            {
                Color black = new Color(0, 0, 0, 128);
                m_gameResource.getSpriteBatch().Begin();
                m_gameResource.getSpriteBatch().Draw(m_overlay.GetTexture(), new Rectangle(2, (int)yOff, m_gameResource.getGraphicsDevice().PresentationParameters.BackBufferWidth,
                    (int)h), new Rectangle(0, 0, m_width, m_height), black);
                m_gameResource.getSpriteBatch().Draw(m_overlay.GetTexture(), new Rectangle(0, (int)yOff + 2, m_gameResource.getGraphicsDevice().PresentationParameters.BackBufferWidth,
                    (int)h), new Rectangle(0, 0, m_width, m_height), black);
                m_gameResource.getSpriteBatch().Draw(m_overlay.GetTexture(), new Rectangle(-2, (int)yOff, m_gameResource.getGraphicsDevice().PresentationParameters.BackBufferWidth,
                    (int)h), new Rectangle(0, 0, m_width, m_height), black);
                m_gameResource.getSpriteBatch().Draw(m_overlay.GetTexture(), new Rectangle(0, (int)yOff - 2, m_gameResource.getGraphicsDevice().PresentationParameters.BackBufferWidth,
                    (int)h), new Rectangle(0, 0, m_width, m_height), black);
                m_gameResource.getSpriteBatch().Draw(m_overlay.GetTexture(), new Rectangle(0, (int)yOff, m_gameResource.getGraphicsDevice().PresentationParameters.BackBufferWidth,
                    (int)h), new Rectangle(0, 0, m_width, m_height), col);
                m_gameResource.getSpriteBatch().End();
            }
        }


        /// <summary>
        /// Only layer 6 triggers the composite, so it has to be the last layer of a frame; the
        /// requested mode is applied right after it, while the active-state check runs on every
        /// call.
        /// </summary>
        public void postFrame(int layer)
        {
            if (layer == 6)
            {
                doPost(Color.White);
                m_simpleMode = m_setSimpleMode;
            }

            // Undoes an automatic switch to simple mode only on the call where the game goes from
            // inactive to active; if the resolve fails again, the next standard composite switches
            // back to simple mode.
            if (m_autoSwitched && (!m_prevActive) && m_gameResource.getGame().IsActive)
            {
                setPP(false);
                m_autoSwitched = false;
            }
            m_prevActive = m_gameResource.getGame().IsActive;
        }

        /// <summary>
        /// Moves m_fade toward the target by dt per call, clamping so it lands exactly on it; from
        /// 0 toward 1 with dt 0.25 it takes four calls. The second check cannot undo the first,
        /// because after clamping the two values are equal.
        /// </summary>
        public void update(double dt)
        {
            if (!m_isPaused)
            {
                if (m_fade < m_fadeTarget)
                {
                    m_fade += (float)dt;
                    if (m_fade > m_fadeTarget)
                        m_fade = m_fadeTarget;
                }
                if (m_fade > m_fadeTarget)
                {
                    m_fade -= (float)dt;
                    if (m_fade < m_fadeTarget)
                        m_fade = m_fadeTarget;
                }
            }
        }

        /// <summary>
        /// Exact equality holds because update assigns the target itself once it gets there.
        /// </summary>
        public bool isFaded()
        {
            return (m_fade == m_fadeTarget);
        }
        /// <summary>
        /// Only records the request; the mode changes after the next layer-6 composite.
        /// </summary>
        public void setPP(bool lowMode)
        {
            m_setSimpleMode = lowMode;
        }
        /// <summary>
        /// Reports the mode in use, which lags a setPP call until the next layer-6 postFrame.
        /// </summary>
        public bool isLowDetail()
        {
            return m_simpleMode;
        }
    }
}
