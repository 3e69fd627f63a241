/*
 * Keeps a list of actions that objects offer the player, draws up to four of them as labelled
 * rows, and turns presses of the four action-use controls into MessageActionPress messages sent
 * back to the offering object. Actions arrive through MessageAddAction and leave through
 * MessageRemoveAction. Removals are only marked at first: the component registers itself for one
 * update, which drops the marked actions and then deregisters. Cutscene start and end messages
 * hide and show the rows, and both drawing and pressing are skipped while the environmental effect
 * is not normal. linkup must run before render or control handling, because it sets the
 * environmental effect that both read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ExcruciatingGuitarVoyage
{
    class ComponentActionUser : GameComponent, IGameRenderable, IGameUpdateable
    {
        List<Action> m_actionList = new List<Action>();
        /// <summary>
        /// Actions marked by MessageRemoveAction. They stay in m_actionList, still visible and
        /// usable, until the next update removes them.
        /// </summary>
        List<Action> m_toRemove = new List<Action>();
        /// <summary>
        /// Cleared by cutscene start and set by cutscene end. Only render reads it, so control
        /// presses still work during a cutscene.
        /// </summary>
        bool m_render = true;

        ComponentEnvironmentalEffect m_envEffect;

        public override void componentInitialise(string name, DataNode node, GameResource gameResource, GameObjectManager objectManager, GameObject gameObject)
        {
        }

        public override void unregisterAll()
        {
            getGameResource().getRenderScene().deregisterRenderable(this, RenderScene.eRenderBucket.eActionUser);
        }
        public override void linkup()
        {
            getGameResource().getRenderScene().registerRenderable(this, RenderScene.eRenderBucket.eActionUser);
            m_envEffect = (ComponentEnvironmentalEffect)(getRootObject().getComponent("environmental_effect"));
        }

        public void update(float dt)
        {
            // Removals happen here rather than in sendMessage. After this pass the component takes
            // itself off the update manager, so it updates again only after another
            // MessageRemoveAction.
            foreach (Action a in m_toRemove)
            {
                m_actionList.Remove(a);
            }
            m_toRemove.Clear();
            getGameResource().getUpdateManager().removeUpdatable(this);
        }
        public override void sendMessage(Message msg)
        {
            if (msg is MessageCutsceneEnd)
            {
                m_render = true;
            }
            if (msg is MessageCutsceneStart)
            {
                m_render = false;
            }
            if (msg is MessageAddAction)
            {
                MessageAddAction m = (MessageAddAction)msg;
                GameObject obj = m.getObject();
                // An action counts as a duplicate when it has the same object and key and is not
                // queued for removal. A duplicate add is dropped, so the same pair appears at most
                // once.
                bool dup = false;
                foreach (Action a in m_actionList)
                {
                    // Pending removals are ignored here, so re-adding a pair that was just marked
                    // for removal adds a fresh entry while the old one is dropped at update.
                    if (a.m_obj == m.getObject() && a.m_key == m.getKey() && !m_toRemove.Contains(a))
                    {
                        dup = true;
                    }
                }
                if (!dup)
                {
                    m_actionList.Add(new Action(obj, m.getDescription(), m.getKey(), m.getName()));
                }
            }
            if (msg is MessageRemoveAction)
            {
                MessageRemoveAction m = (MessageRemoveAction)msg;
                foreach (Action a in m_actionList)
                {
                    if (a.m_obj == m.getObject() && a.m_key == m.getKey())
                    {
                        // Every entry with a matching object and key is marked, not only the
                        // first.
                        m_toRemove.Add(a);
                    }
                }
                getGameResource().getUpdateManager().addUpdatable(this);
            }
            if (msg is MessageControlInfo)
            {
                MessageControlInfo m = (MessageControlInfo)msg;
                string inventoryKey = null;
                InventoryItem item = getGameResource().getInventory().getCurrentItem();
                if (item != null)
                {
                    inventoryKey = item.getKey();
                }
                
                Action actionToUse = null;
                // The four checks run in order and each overwrites the last, so if several buttons
                // are pressed in one frame the highest-numbered valid one wins. For example, with
                // Use1 and Use3 pressed and three actions listed, index 2 is picked. A button
                // whose slot is empty is ignored.
                if (m.getControlInfo().pressedThisFrame(Control.eActionUse1) && m_actionList.Count >= 1)
                {
                    actionToUse = m_actionList[0];
                }
                if (m.getControlInfo().pressedThisFrame(Control.eActionUse2) && m_actionList.Count >= 2)
                {
                    actionToUse = m_actionList[1];
                }
                if (m.getControlInfo().pressedThisFrame(Control.eActionUse3) && m_actionList.Count >= 3)
                {
                    actionToUse = m_actionList[2];
                }
                if (m.getControlInfo().pressedThisFrame(Control.eActionUse4) && m_actionList.Count >= 4)
                {
                    actionToUse = m_actionList[3];
                }
                if (actionToUse != null && m_envEffect.isNormal())
                {
                    string key = actionToUse.m_key;
                    bool send = true;
                    // A key holding [[INVENTORY]] is sent only when an item is selected, with the
                    // placeholder replaced by that item's key. With no item selected the press is
                    // dropped.
                    if (key != null && key.Contains("[[INVENTORY]]"))
                    {
                        send = false;
                        if (inventoryKey != null)
                        {
                            send = true;
                            key = key.Replace("[[INVENTORY]]", inventoryKey);
                        }
                    }
                    if (send)
                    {
                        actionToUse.m_obj.sendMessage(new MessageActionPress(getRootObject(), key));
                    }
                }
            }
        }
        public void render(Camera c)
        {
            if (!m_render)
            {
                return;
            }
            if (!m_envEffect.isNormal())
            {
                return;
            }

            // Rows start at (128, 256) and step 20 down. The step happens even when a row is not
            // drawn, so each row stays at the height that matches its control.
            Vector2 pos = new Vector2(128, 256);
            int i = 0;
            foreach (Action a in m_actionList)
            {
                // Row i is labelled with the control text at eActionUse1 + i, followed by the
                // description.
                string name = ControlInfo.m_controlText[Control.eActionUse1 + i] + ": " + a.m_description;
                bool draw = true;
                // As with keys in sendMessage, a row containing [[INVENTORY]] is hidden when no
                // item is selected and otherwise shows the item's name. [[NAME]] is filled from
                // the action's name.
                if (name.Contains("[[INVENTORY]]"))
                {
                    draw = false;
                    InventoryItem item = getGameResource().getInventory().getCurrentItem();
                    if (item != null)
                    {                        
                        draw = true;
                        name = name.Replace("[[INVENTORY]]", item.getName());
                    }
                }
                if (name.Contains("[[NAME]]"))
                {
                    name = name.Replace("[[NAME]]", a.m_name);
                }
                if (draw)
                {
                    getGameResource().renderText(RenderScene.eRenderFont.eDefault,
                        name, pos, Color.White, false);
                }
                pos.Y += 20;

                // Only the first four actions are shown, matching the four use controls. Further
                // entries stay listed but are neither drawn nor pressable.
                if (++i == 4)
                {
                    break;
                }
            }
        }
    }
}
