/*
 * Draws the frame as seven ordered passes. Each pass is a list of renderables drawn with one of
 * the scene's cameras inside its own sprite batch, wrapped by post-process hooks and a line-tool
 * flush. Registration calls and render take m_mutex, and position-component registration takes
 * m_mutexPos, so other threads can add or remove entries without overlapping a draw. Calling
 * render with start 0 begins a frame: it snapshots cameras 0 and 1 and locks every registered
 * position, so all passes of that frame see the same data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Threading;

namespace ExcruciatingGuitarVoyage
{
    class RenderScene
    {
        /// <summary>
        /// Named pass and font indices: the action prompts draw on the overlay pass in font 0.
        /// </summary>
        public static class eRenderBucket { public const int eActionUser = 6; }
        public static class eRenderFont { public const int eDefault = 0; }
        public static int s_maxCameras = 3;
        private List<RenderPass> m_renderList = new List<RenderPass>();
        private Camera[] m_cameras = new Camera[s_maxCameras];
        Mutex m_mutex = new Mutex();
        Mutex m_mutexPos = new Mutex();
        private Viewport m_viewport;
        /// <summary>
        /// Copies of the cameras taken at the start of a frame, so every pass in that frame draws
        /// from the same camera values even if m_cameras changes meanwhile.
        /// </summary>
        private Camera[] m_frameCameras = new Camera[RenderScene.s_maxCameras];
        public int m_currentPass = 0;
        private GameResource m_gameResource;
        private List<ComponentPosition> m_posComp = new List<ComponentPosition>();
        
        public RenderScene(GraphicsDevice gd, GameResource gr)
        {
            m_gameResource = gr;
            // The second argument is the camera index: the world passes use camera 0, and the
            // overlay uses camera 1, placed at (0, 0, -2) looking at the origin. Pass indices are
            // list positions, so render refers to light as 5 and overlay as 6.
            m_renderList.Add(new RenderPass("sky", 0));
            m_renderList.Add(new RenderPass("bg", 0));
            m_renderList.Add(new RenderPass("lines", 0));
            m_renderList.Add(new RenderPass("fg", 0));
            m_renderList.Add(new RenderPass("fg2", 0));
            m_renderList.Add(new RenderPass("light", 0));
            m_renderList.Add(new RenderPass("overlay", 1));
            m_cameras[0] = new Camera();
            m_cameras[1] = new Camera();
            m_cameras[1].m_pos = new Vector3(0, 0, -2.0f);
            m_cameras[1].m_lookAt = new Vector3(0, 0, 0);

            m_frameCameras[0] = new Camera();
            m_frameCameras[1] = new Camera();

            // Viewport is a struct, so this copy is resized to 1280 by 720 without changing the
            // device's own viewport.
            m_viewport = gd.Viewport;
            m_viewport.Width = 1280;
            m_viewport.Height = 720;
        }

        /// <summary>
        /// Loading-animation counter, advanced by 0.2 each time the overlay pass draws while
        /// loading.
        /// </summary>
        float m_dots = 0.0f;

        public void registerPosComp(ComponentPosition r)
        {
            m_mutexPos.WaitOne();
            m_posComp.Add(r);
            m_mutexPos.ReleaseMutex();
        }

        public void deregisterPosComp(ComponentPosition r)
        {
            m_mutexPos.WaitOne();
            m_posComp.Remove(r);
            m_mutexPos.ReleaseMutex();
        }

        public void registerRenderableFirst(IGameRenderable r, int passIndex)
        {
            m_mutex.WaitOne();
            // Duplicate registrations are ignored; Contains scans the whole list.
            if (!m_renderList[passIndex].m_renderList.Contains(r))
            {
                // Inserting at index 0 makes it draw before the rest of the pass, so renderables
                // drawn later cover it.
                m_renderList[passIndex].m_renderList.Insert(0, r);
            }
            m_mutex.ReleaseMutex();
        }

        public void registerRenderable(IGameRenderable r, int passIndex)
        {
            m_mutex.WaitOne();
            if (!m_renderList[passIndex].m_renderList.Contains(r))
            {
                m_renderList[passIndex].m_renderList.Add(r);
            }
            m_mutex.ReleaseMutex();
        }

        public void deregisterRenderable(IGameRenderable r, int passIndex)
        {
            m_mutex.WaitOne();
            // Removing a renderable that was never registered does nothing.
            m_renderList[passIndex].m_renderList.Remove(r);
            m_mutex.ReleaseMutex();
        }

        public void clear()
        {
            m_mutex.WaitOne();
            for (int i = 0; i < m_renderList.Count; i++)
            {
                // Empties every pass but leaves position components registered.
                m_renderList[i].m_renderList.Clear();
            }
            m_mutex.ReleaseMutex();
        }

        /// <summary>
        /// start and end are inclusive pass indices, so render(0, 6) draws the whole frame.
        /// </summary>
        public void render(int start, int end)
        {
            if (start == 0)
            {
                // Copies field by field into the existing frame cameras, so the renderables see
                // fixed values for the whole frame even if camera 0 or 1 moves during it.
                m_frameCameras[0].m_fov = m_cameras[0].m_fov;
                m_frameCameras[0].m_lookAt = m_cameras[0].m_lookAt;
                m_frameCameras[0].m_pos = m_cameras[0].m_pos;
                m_frameCameras[0].m_up = m_cameras[0].m_up;

                m_frameCameras[1].m_fov = m_cameras[1].m_fov;
                m_frameCameras[1].m_lookAt = m_cameras[1].m_lookAt;
                m_frameCameras[1].m_pos = m_cameras[1].m_pos;
                m_frameCameras[1].m_up = m_cameras[1].m_up;

                m_mutexPos.WaitOne();

                // Runs under m_mutexPos, so no component registers or leaves while the positions
                // are being locked.
                foreach (ComponentPosition compPos in m_posComp)
                {
                    compPos.lockPos();
                }

                m_mutexPos.ReleaseMutex();
            }

            // Held across every pass in the range, so registrations from other threads wait until
            // the range is drawn.
            m_mutex.WaitOne();
            for (int i = start; i <= end; i++)
            {
                RenderPass pass = m_renderList[i];
                m_currentPass = i;
                
                m_gameResource.getPostProcess().preFrame(i);

                // Pass 5, the light pass, uses additive sprite blending with matching device blend
                // states, so lights add onto the scene; every other pass uses alpha blending.
                if (i == 5)
                {
                    m_gameResource.getSpriteBatch().Begin(SpriteBlendMode.Additive);
                    m_gameResource.getGraphicsDevice().RenderState.DestinationBlend = Blend.One;
                    m_gameResource.getGraphicsDevice().RenderState.SourceBlend = Blend.SourceAlpha;
                }
                else
                {
                    m_gameResource.getSpriteBatch().Begin(SpriteBlendMode.AlphaBlend);
                    m_gameResource.getGraphicsDevice().RenderState.DestinationBlend = Blend.InverseSourceAlpha;
                    m_gameResource.getGraphicsDevice().RenderState.SourceBlend = Blend.SourceAlpha;
                }

                if (i == 6)
                {
                    if (!m_gameResource.getCurrentGameInfo().m_rendering)
                    {
                        // m_dots cycles from 0 to 4 in 0.2 steps, so each of the four texts shows
                        // for five overlay draws, twenty per cycle, and the dots shift right and
                        // back.
                        m_dots += 0.2f;
                        if (m_dots >= 4.0)
                        {
                            m_dots = 0.0f;
                        }

                        if (m_dots < 1.0f)
                            m_gameResource.renderText(0, "...LOADING.", new Vector2(640, 360),
                                Color.White, true);
                        else if (m_dots < 2.0f)
                            m_gameResource.renderText(0, "..LOADING..", new Vector2(640, 360),
                                Color.White, true);
                        else if (m_dots < 3.0f)
                            m_gameResource.renderText(0, ".LOADING...", new Vector2(640, 360),
                                Color.White, true);
                        else if (m_dots < 4.0f)
                            m_gameResource.renderText(0, "..LOADING..", new Vector2(640, 360),
                                Color.White, true);
                    }

                    // Ending and restarting the batch flushes the loading text before the pass's
                    // renderables are drawn.
                    m_gameResource.getSpriteBatch().End();
                    m_gameResource.getSpriteBatch().Begin(SpriteBlendMode.AlphaBlend);
                }

                foreach (IGameRenderable r in pass.m_renderList)
                {
                    // Each renderable gets the frame copy of its pass's camera, not the live
                    // camera.
                    r.render(m_frameCameras[pass.m_cameraIndex]);
                } 

                if (i == 6)
                {
                    // The state manager draws after the overlay renderables, so its screens sit on
                    // top of them.
                    m_gameResource.getStateManager().draw();
                }

                m_gameResource.getSpriteBatch().End();

                // Lines queued in the line tool during this pass are drawn after the sprite batch
                // ends, with the same camera.
                m_gameResource.getLineTool().render(m_frameCameras[pass.m_cameraIndex]);

                m_gameResource.getPostProcess().postFrame(i);
            }

            m_mutex.ReleaseMutex();
        }

        public Camera getCamera()
        {
            // Returns the live camera 0; changes to it reach drawing at the next frame's snapshot.
            return m_cameras[0];
        }

        public Viewport getViewport()
        {
            // Returns a copy of the 1280 by 720 viewport.
            return m_viewport;
        }
    }
}
