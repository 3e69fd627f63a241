/*
 * Shows an inventory bar at the top of the screen that slides down when not in a cutscene and the
 * player holds at least one item, and slides back up otherwise. The bar shows the selected item's
 * name, a row of icons and, at first, a hint about cycling. update counts the held items, moves
 * the slide offset and handles the left/right cycle buttons. render draws all unselected icons
 * first, then draws the selected one larger on top. m_numCycles counts cycle presses; once it
 * reaches 3, the hint is hidden.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace ExcruciatingGuitarVoyage
{
    class ComponentInventoryDisplay : GameComponent, IGameRenderable, IGameUpdateable 
    {
        Vector2 m_positionOffset;
        bool m_shouldShow;
        /// <summary>
        /// Icon for the empty "no item" slot.
        /// </summary>
        Texture2D m_nullIcon;

        /// <summary>
        /// Static, so the count is shared by every instance and reset to 0 whenever any instance
        /// initialises.
        /// </summary>
        static int m_numCycles;
        int m_numGot;
        bool m_paused = false;

        public override void componentInitialise(string name, DataNode node, GameResource gameResource,
            GameObjectManager objectManager, GameObject gameObject)
        {
            m_shouldShow = false;
            // Starts fully hidden, 300 px above its resting position.
            m_positionOffset = new Vector2(0, -300);
            m_nullIcon = getGameResource().getContentManager().Load<Texture2D>("data\\no_inv");
            m_numCycles = 0;
        }
        

        public override void unregisterAll()
        {
            getGameResource().getRenderScene().deregisterRenderable(this, 6);
            getGameResource().getUpdateManager().removeUpdatable(this); 
        }

        public override void linkup()
        {
            getGameResource().getRenderScene().registerRenderable(this, 6);
            getGameResource().getUpdateManager().addUpdatable(this);
        }

        public override void sendMessage(Message msg)
        {
            if (msg is MessageCutsceneStart)
            {
                m_shouldShow = false;
            }
            if (msg is MessageCutsceneEnd)
            {
                m_shouldShow = true;
            }
            if (msg is MessagePause)
            {
                m_paused = true;
            }
            if (msg is MessageUnpause)
            {
                m_paused = false;
            }
        }

        public void update(float dt)
        {
            // Recounted every frame from the inventory list, skipping null entries.
            m_numGot = 0;
            List<InventoryItem> invList = getGameResource().getInventory().getList();
            foreach (InventoryItem ii in invList)
            {
                if (ii == null)
                {
                    continue;
                }

                if (ii.hasCurrently() == true)
                {
                    m_numGot++;
                }
            }

            if (m_shouldShow == true && m_numGot > 0)
            {
                // Slides at 200 px per second, so going from −300 to 0 takes 1.5 s. An overshoot
                // past 0 is snapped back to 0 on the next frame, and the same happens at −300 when
                // hiding.
                if (m_positionOffset.Y < 0)
                {
                    m_positionOffset.Y += 200 * dt;
                }
                else
                {
                    m_positionOffset.Y = 0;
                }
            }
            else
            {
                if (m_positionOffset.Y > -300)
                {
                    m_positionOffset.Y -= 200 * dt;
                }
                else
                {
                    m_positionOffset.Y = -300;
                }
            }

            // scroll inventory
            {
                bool firstPlay = false;
                // While this global script variable is 0, presses are not counted, so the hint
                // stays up.
                if (GlobalScriptVariables.getValueI("mainhub_craig_asylum_knowledge") == 0)
                {
                    firstPlay = true;
                }
                
                if (getGameResource().getPlayerManager().getPlayerController().pressedThisFrame(Control.eActionItemLeft))
                {
                    getGameResource().getInventory().cycle(-1);

                    // Presses count toward hiding the hint only while at least one item is held.
                    if (m_numGot > 0 && firstPlay == false)
                    {
                        m_numCycles++;
                    }
                }
                if (getGameResource().getPlayerManager().getPlayerController().pressedThisFrame(Control.eActionItemRight))
                {
                    getGameResource().getInventory().cycle(1);

                    if (m_numGot > 0 && firstPlay == false)
                    {
                        m_numCycles++;
                    }
                }
            }
        }

        public void render(Camera c)
        {
            if (m_paused == true)
            {
                return;
            }

            List<InventoryItem> invCurr = getGameResource().getInventory().getList();
            // The "Inventory : " label text is built here.
            string text = "Inventory : ";

            InventoryItem current = getGameResource().getInventory().getCurrentItem();
            if (current == null)
            {
                text += "none selected";
            }
            else
            {
                text += current.getName();
            }

            // The icon row rests at (300, 100) plus the slide offset. The label is drawn 32 px
            // above it, with a black copy one pixel right and down.
            Vector2 renderPos = m_positionOffset + new Vector2(300, 100);
            getGameResource().renderText(0, text, renderPos - new Vector2(-1, 31),
                Color.Black, false);
            getGameResource().renderText(0, text, renderPos - new Vector2(0, 32),
                Color.White, false);

            // Puts a null at the front of the list returned by getList, so an empty "no item" slot
            // is drawn first in both passes.
            invCurr.Insert(0, null);

            bool firstPlay = false;
            if (GlobalScriptVariables.getValueI("mainhub_craig_asylum_knowledge") == 0)
            {
                firstPlay = true;
            }

            // The hint is drawn about 48 px below the icon row, and only while items are held.
            if (m_numCycles < 3 || firstPlay == true)
            {
                if (m_numGot > 0)
                {
                    string instStr = "Cycle inventory: " +
                        ControlInfo.m_controlText[Control.eActionItemRight] + "/" +
                        ControlInfo.m_controlText[Control.eActionItemLeft];

                    if (firstPlay == true)
                    {
                        instStr += "\r\nSelect items to use them or show them to people!";
                    }

                    getGameResource().renderText(0, instStr, renderPos - new Vector2(-1, -48),
                        Color.Black, false);
                    getGameResource().renderText(0, instStr, renderPos - new Vector2(0, -47),
                        Color.White, false);
                }
            }


            // First pass: each slot is 48 px wide and unselected icons are drawn at 48×48. The
            // null slot uses the no-item icon. Items not currently held get no slot and no
            // spacing.
            foreach (InventoryItem ii in invCurr)
            {
                if (ii == null)
                {
                    // The null entry's icon is drawn here only when some real item is selected.
                    if (ii != getGameResource().getInventory().getCurrentItem())
                    {
                        getGameResource().renderIconTex(m_nullIcon,
                               renderPos, new Vector2(48, 48), Color.White);
                    }

                    renderPos.X += 48;
                    continue;
                }

                if (ii.hasCurrently() == true)
                {
                    if (ii != getGameResource().getInventory().getCurrentItem())
                    {
                        getGameResource().renderIconTex(ii.getIcon(),
                               renderPos, new Vector2(48, 48), Color.White);
                    }
                    
                    renderPos.X += 48;
                }
            }

            // Second pass: walks the same slot layout again so the selected entry lands on its own
            // slot.
            renderPos = m_positionOffset + new Vector2(300, 100);

            foreach (InventoryItem ii in invCurr)
            {
                if (ii == null)
                {
                    if (ii == getGameResource().getInventory().getCurrentItem())
                    {
                        // The selected entry is drawn at 64×64 and shifted 8 px up and left, which
                        // centres it over its 48 px slot ((64−48)/2 = 8). Drawing it last puts it
                        // above its neighbours.
                        getGameResource().renderIconTex(m_nullIcon,
                              renderPos - new Vector2(8, 8), new Vector2(64, 64), Color.White);
                    }

                    renderPos.X += 48;
                    continue;
                }

                if (ii.hasCurrently() == true)
                {
                    if (ii == getGameResource().getInventory().getCurrentItem())
                    {
                        getGameResource().renderIconTex(ii.getIcon(),
                              renderPos - new Vector2(8, 8), new Vector2(64, 64), Color.White);
                    }

                    renderPos.X += 48;
                }
            }
        }
        
    }
}
