using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace ExcruciatingGuitarVoyage
{
    /// <summary>
    /// Says language lines one at a time: each shows as a subtitle for its delay, with its audio
    /// cue, and the skip control ends it early. Main-slot lines show at the bottom of the screen,
    /// one speaker at a time; other lines show above the speaker.
    /// </summary>
    class ComponentTalkable : GameComponent, IGameUpdateable, IGameRenderable
    {
        /// <summary>
        /// One entry per main-slot line still to finish, naming its speaker, in the order the
        /// lines were given. Only the speaker at the head may show a main-slot line.
        /// </summary>
        public static Queue<ComponentTalkable> m_mainSlotQueue = new Queue<ComponentTalkable>();

        private Queue<LanguageData> m_lines = new Queue<LanguageData>();
        private Queue<LanguageData> m_mainLines = new Queue<LanguageData>();
        private LanguageData m_current;
        private bool m_currentMain;
        private float m_timer;
        private Cue m_cue;
        private bool m_mainSlotting;
        private ComponentPosition m_position;

        public override void componentInitialise(string name, DataNode node, GameResource gameResource, GameObjectManager objectManager, GameObject gameObject)
        {
        }

        public override void linkup()
        {
            m_position = (ComponentPosition)getRootObject().getComponent("position");
            getGameResource().getUpdateManager().addUpdatable(this);
            getGameResource().getRenderScene().registerRenderable(this, 6);
        }

        public override void unregisterAll()
        {
            getGameResource().getUpdateManager().removeUpdatable(this);
            getGameResource().getRenderScene().deregisterRenderable(this, 6);
        }

        /// <summary>
        /// Applies to lines given from now on.
        /// </summary>
        public void setMainSlotting(bool set)
        {
            m_mainSlotting = set;
        }

        /// <summary>
        /// True while a line is showing or waiting to be shown.
        /// </summary>
        public bool isTalking()
        {
            return m_current != null || m_lines.Count > 0 || m_mainLines.Count > 0;
        }

        public void speak(string key)
        {
            LanguageData line = getGameResource().getLanguage().getLanguage(key);
            if (m_mainSlotting)
            {
                m_mainLines.Enqueue(line);
                m_mainSlotQueue.Enqueue(this);
            }
            else
            {
                m_lines.Enqueue(line);
            }
        }

        public void update(float dt)
        {
            if (m_current != null)
            {
                m_timer -= dt;
                if (m_timer <= 0 || getGameResource().getPlayerManager().getPlayerController().pressedThisFrame(Control.eSkipDialogue))
                {
                    endLine();
                }
            }
            if (m_current == null)
            {
                if (m_lines.Count > 0)
                {
                    startLine(m_lines.Dequeue(), false);
                }
                else if (m_mainLines.Count > 0 && m_mainSlotQueue.Peek() == this)
                {
                    startLine(m_mainLines.Dequeue(), true);
                }
            }
        }

        /// <summary>
        /// Physics-driven animation stays off from the first line until the last has ended.
        /// </summary>
        private void startLine(LanguageData line, bool main)
        {
            m_current = line;
            m_currentMain = main;
            m_timer = line.getDelay();
            if (line.getAudioCueName(null) != null)
            {
                m_cue = getGameResource().getAudioManager().playAndDispose(line.getAudioCueName(null));
            }
            ComponentHumanoidPhysics hp = (ComponentHumanoidPhysics)getRootObject().getComponent("humanoid_physics");
            if (hp != null)
            {
                hp.setAnimationDisabled(true);
            }
        }

        /// <summary>
        /// A skipped line stops its audio; one that ran its delay lets the audio finish.
        /// </summary>
        private void endLine()
        {
            if (m_timer > 0 && m_cue != null)
            {
                m_cue.Stop(AudioStopOptions.AsAuthored);
            }
            m_cue = null;
            m_current.mark();
            m_current = null;
            if (m_currentMain)
            {
                m_mainSlotQueue.Dequeue();
            }
            ComponentHumanoidPhysics hp = (ComponentHumanoidPhysics)getRootObject().getComponent("humanoid_physics");
            if (hp != null && !isTalking())
            {
                hp.setAnimationDisabled(false);
            }
        }

        public void render(Camera c)
        {
            if (m_current == null)
            {
                return;
            }

            string text = m_current.getText();
            Vector2 pos = new Vector2(640, 600);
            if (!m_currentMain)
            {
                // Pass 6 draws with the overlay camera; the speaker stands in the world camera's view.
                Camera world = getGameResource().getRenderScene().getCamera();
                Viewport viewport = getGameResource().getRenderScene().getViewport();
                Vector3 proj = viewport.Project(m_position.getLockPos(), world.getProjection(viewport.AspectRatio), world.getView(), Matrix.Identity);
                pos = new Vector2(proj.X, proj.Y - 80);
            }
            // Centred on pos; the shadow box goes behind the text, which is kept in the safe area.
            pos.X -= getGameResource().getFont(0).MeasureString(text).X / 2;
            getGameResource().renderTextShadow(0, text, pos, Color.White, false);
            getGameResource().renderTextSafe(0, text, pos, Color.White, false);
        }
    }
}
