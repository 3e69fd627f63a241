/*
 * Loads a script data file and flattens its tree into one list of script items, then steps through
 * that list across frames. Nested blocks become jumps: s_if turns into a conditional jump, its
 * body and a closing tag, and call_sub copies the matching sub's body in place. run carries on
 * from the saved position. It advances past items that report completion, follows any jump to the
 * next item carrying the named tag, and returns true when an item asks for the game to update. It
 * returns false once it has run past the last item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using ExcruciatingGuitarVoyage.ScriptItems;

namespace ExcruciatingGuitarVoyage
{
    class Script
    {
        private List<IScriptItem> m_items = new List<IScriptItem>();
        private GameResource m_gameResource;
        /// <summary>
        /// Position of the item being run. It is kept between run calls, so a script resumes where
        /// it paused.
        /// </summary>
        private int m_itemIndex;
        /// <summary>
        /// Name passed by whoever started the script. Only untrigger_script_caller and speak_caller
        /// use it.
        /// </summary>
        private string m_caller;

        public Script(string filename, GameResource resource, string caller)
        {
            m_caller = caller;
            m_gameResource = resource;
            // filename is relative to Content\scripts.
            DataNode n = DataNodeResource.getDataNode("Content\\scripts\\" + filename);
            m_itemIndex = 0;
            // Top-level children are added at depth 0.
            addFromNode(n, 0);
            reset();
        }

        /// <summary>
        /// stack is the nesting depth, used to give each s_if level its own skip tag name.
        /// </summary>
        private void addFromNode(DataNode node, int stack)
        {
            int n = node.getNodeCount();
            for (int i = 0; i < n; i++)
            {
                DataNode child = node.getNode(i);
                string name = child.getName();
                if (name == "wait")
                {
                    m_items.Add(new Wait(child));
                }
                else if (name == "s_if")
                {
                    // The JumpFalse is given SKIP__<depth>, and the body is added one level deeper
                    // so its own s_if blocks use different tags. Jumps search forward from the
                    // jumping item, so a jump reaches its own closing tag before any later sibling
                    // s_if at the same depth. For example, two s_if blocks at depth 0 both use
                    // SKIP__0, yet each lands on its own.
                    m_items.Add(new JumpFalse(child, "SKIP__" + stack, m_gameResource));
                    addFromNode(child, stack + 1);
                    m_items.Add(new JumpTag("SKIP__" + stack));
                }
                else if (name == "debug")
                {
                    m_items.Add(new Debug(child));
                }
                else if (name == "set_player")
                {
                    m_items.Add(new SetPlayer(child, m_gameResource));
                }
                else if (name == "add_focal")
                {
                    m_items.Add(new AddFocalPoint(child, m_gameResource));
                }
                else if (name == "remove_focal")
                {
                    m_items.Add(new RemoveFocalPoint(child, m_gameResource));
                }
                else if (name == "add_objective")
                {
                    m_items.Add(new AddObjective(child, m_gameResource));
                }
                else if (name == "complete_objective")
                {
                    m_items.Add(new CompleteObjective(child, m_gameResource));
                }
                else if (name == "spawn_object")
                {
                    m_items.Add(new SpawnObject(child, m_gameResource));
                }
                else if (name == "spawn_object_data") 
                {
                    m_items.Add(new SpawnObjectData(child, m_gameResource));
                }
                else if (name == "play_cue")
                {
                    m_items.Add(new AudioCue(child, m_gameResource));
                }
                else if (name == "remove_object")
                {
                    m_items.Add(new RemoveObject(child, m_gameResource));
                }
                else if (name == "speak")
                {
                    m_items.Add(new Speak(child, m_gameResource));
                }
                else if (name == "walk_to")
                {
                    m_items.Add(new WalkTo(child, m_gameResource));
                }
                else if (name == "main_slot_set")
                {
                    m_items.Add(new SetMainPosition(child, m_gameResource, true));
                }
                else if (name == "main_slot_unset")
                {
                    m_items.Add(new SetMainPosition(child, m_gameResource, false));
                }
                else if (name == "cutscene_start")
                {
                    m_items.Add(new Cutscene(true, m_gameResource));
                }
                else if (name == "cutscene_end")
                {
                    m_items.Add(new Cutscene(false, m_gameResource));
                }
                else if (name == "wait_for_main_slot")
                {
                    m_items.Add(new WaitForMainSlot());
                }
                else if (name == "set_int")
                {
                    m_items.Add(new SetGlobalVariableInt(child));
                }
                else if (name == "copy_int")
                {
                    m_items.Add(new CopyGlobalVariableInt(child));
                }
                else if (name == "change_level")
                {
                    m_items.Add(new ChangeLevel(child, m_gameResource));
                }
                else if (name == "trigger")
                {
                    m_items.Add(new Trigger(child, m_gameResource, false));
                }
                else if (name == "untrigger")
                {
                    m_items.Add(new Trigger(child, m_gameResource, true));
                }
                else if (name == "play_cue_marked")
                {
                    m_items.Add(new PlayCueMarked(child, m_gameResource));
                }
                else if (name == "stop_cue_marked")
                {
                    m_items.Add(new StopCueMarked(child, m_gameResource));
                }
                else if (name == "set_sequence")
                {
                    m_items.Add(new SetSequence(child, m_gameResource));
                }
                else if (name == "decision_reset")
                {
                    m_items.Add(new DecisionReset(m_gameResource));
                }
                else if (name == "decision_wait")
                {
                    m_items.Add(new DecisionWait(m_gameResource));
                }
                else if (name == "decision_load")
                {
                    m_items.Add(new DecisionLoad(m_gameResource, child));
                }
                else if (name == "decision_start")
                {
                    m_items.Add(new DecisionStart(m_gameResource));
                }
                else if (name == "set_lightcan")
                {
                    m_items.Add(new SetLightCan(child, m_gameResource));
                }
                else if (name == "set_animation")
                {
                    m_items.Add(new SetAnimation(m_gameResource, child));
                }
                else if (name == "start_music")
                {
                    m_items.Add(new StartMusic(m_gameResource, child));
                }
                else if (name == "stop_music")
                {
                    // stop_music reuses StartMusic with no node.
                    m_items.Add(new StartMusic(m_gameResource, null));
                }
                else if (name == "fade")
                {
                    m_items.Add(new Fade(child, m_gameResource));
                }
                else if (name == "nav_hint")
                {
                    m_items.Add(new NavHint(child, m_gameResource));
                }
                else if (name == "camera_speed")
                {
                    m_items.Add(new CameraSpeed(child, m_gameResource));
                }
                else if (name == "camera_zoom")
                {
                    m_items.Add(new CameraZoom(child, m_gameResource));
                }
                else if (name == "set_music_effect")
                {
                    m_items.Add(new SetMusicEffect(m_gameResource, child));
                }
                else if (name == "wait_for_talk")
                {
                    m_items.Add(new WaitForTalk(child, m_gameResource));
                }
                else if (name == "wait_for_walk")
                {
                    m_items.Add(new WaitForWalk(child, m_gameResource));
                }
                else if (name == "inventory")
                {
                    m_items.Add(new ScriptItems.Inventory(child, m_gameResource));
                }
                else if (name == "jump_tag")
                {
                    // jump_tag and jump_to let scripts place their own tags and jumps, which are
                    // found by the same forward search as s_if.
                    m_items.Add(new JumpTag(child.getNode("tag").getValue()));
                }
                else if (name == "jump_to")
                {
                    m_items.Add(new JumpTo(child.getNode("tag").getValue()));
                }
                else if (name == "untrigger_script_caller")
                {
                    m_items.Add(new Trigger(m_caller, m_gameResource, true));
                }
                else if (name == "speak_caller")
                {
                    m_items.Add(new Speak(child, m_gameResource, m_caller));
                }
                else if (name == "run_script")
                {
                    m_items.Add(new RunScript(child, m_gameResource));
                }
                else if (name == "use_lift")
                {
                    m_items.Add(new UseLift(child, m_gameResource));
                }
                else if (name == "wait_for_lift")
                {
                    m_items.Add(new WaitForLift(child, m_gameResource));
                }
                else if (name == "end_game")
                {
                    m_items.Add(new EndGame(m_gameResource));
                }
                else if (name == "wait_for_ladder")
                {
                    m_items.Add(new WaitForLadder(child, m_gameResource));
                }
                else if (name == "sub")
                {
                    //ignore, handled by call_sub
                }
                else if (name == "call_sub")
                {
                    // Searches every sibling of this call, before or after it, for a sub of the
                    // same name, and copies each match's 'do' block in place one level deeper. A
                    // name with no match adds nothing. Each call gets its own copy of the items.
                    for (int j = 0; j < n; j++)
                    {
                        DataNode sub = node.getNode(j);
                        if (sub.getName() == "sub" && sub.getNode("name").getValue() == child.getNode("name").getValue())
                        {
                            addFromNode(sub.getNode("do"), stack + 1);
                        }
                    }
                }
                else if (name == "condition")
                {
                }
                else
                {
                    // Any child name not handled above stops loading with an exception, while
                    // 'condition' children are skipped.
                    throw new Exception("script item not implemented");
                }
            }
        }

        /// <summary>
        /// Puts every item back in its starting state. run also resets each item as it becomes
        /// current, so items revisited by a jump start fresh.
        /// </summary>
        private void reset()
        {
            foreach (IScriptItem i in m_items)
            {
                i.reset();
            }
        }

        /// <summary>
        /// Returns true while the script has paused to let the game update, and false once it has
        /// run past the last item. An item that is not complete is run again within the same loop,
        /// so an unfinished item must return true from shouldUpdateGame for run to return.
        /// </summary>
        public bool run(float dt)
        {
            bool should = false;
            while (m_itemIndex < m_items.Count)
            {
                // This is checked at the top of the next pass, so an item that asks for an update
                // and also completes still moves the index on before returning. The next call then
                // starts at the following item.
                if (should)
                {
                    return true;
                }
                m_items[m_itemIndex].run(dt);
                should = m_items[m_itemIndex].shouldUpdateGame();

                if (m_items[m_itemIndex].isComplete())
                {
                    string jt = m_items[m_itemIndex].getJumpTo();

                    m_itemIndex++;
                    if (jt != null)
                    {
                        // The tag search starts at the item after the jumping one and wraps to the
                        // start. For example, with five items, a jump from index 4 to a tag at
                        // index 1 checks index 0, then stops at 1. After twice the item count of
                        // steps without a match, it throws.
                        int limit = 0;
                        if (m_itemIndex == m_items.Count)
                        {
                            m_itemIndex = 0;
                        }
                        while (m_items[m_itemIndex].getTag() != jt)
                        {
                            m_itemIndex++;
                            if (m_itemIndex == m_items.Count)
                            {
                                m_itemIndex = 0;
                            }
                            limit++;
                            if (limit > m_items.Count * 2)
                            {
                                throw new Exception("SCRIPT ERROR - NO JUMP TAG MATCHES");
                            }
                        }
                    }

                    // The index may equal the count after the last item, in which case there is
                    // nothing left to reset.
                    if (m_itemIndex < m_items.Count)
                    {
                        m_items[m_itemIndex].reset();
                    }
                }
            }
            return false;
        }
    }
}
