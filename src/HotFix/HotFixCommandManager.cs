/*
 * Routes command objects to delegates registered per command type, either at once through
 * VTriggerCommand or deferred through VQueueCommand and a later VTick. Listeners live in a
 * dictionary from type to list; queued commands go into one of two lists, and each VTick swaps
 * which list accepts new commands before draining the other, so commands queued by listeners
 * during a tick wait for the next tick. VTick can stop early on a time budget and carries
 * unprocessed commands over. Dictionary keys are added by VAddListener and never removed, which
 * VTick relies on when it indexes the dictionary without a check.
 */
using Google.Protobuf;
using System.Collections.Generic;
using UnityEngine.Events;

namespace HotFix
{
    public class HotFixCommandManager : HotFixSingleton<HotFixCommandManager>
    {
        /// <summary>
        /// Sentinel passed to VTick to switch its time budget off, so the queue is drained
        /// completely.
        /// </summary>
        protected const int kINFINITE = int.MaxValue;
        protected const int COMMANDMANAGER_NUM_QUEUES = 2;
        /// <summary>
        /// Index, 0 or 1, of the list in m_lQueues that VQueueCommand and VAbortCommand use; VTick
        /// flips it on every call.
        /// </summary>
        protected int m_nActiveQueue;
        protected Dictionary<HotFixCommandType, List<HotFixCommandListenerDeleagate>> m_lCommandListeners = new Dictionary<HotFixCommandType, List<HotFixCommandListenerDeleagate>>();
        protected List<HotFixBaseCommandData>[] m_lQueues = new List<HotFixBaseCommandData>[COMMANDMANAGER_NUM_QUEUES];

        public HotFixCommandManager()
        {
            m_nActiveQueue = 0;
            for (int i = 0; i < COMMANDMANAGER_NUM_QUEUES; i++)
            {
                m_lQueues[i] = new List<HotFixBaseCommandData>();
            }
        }

        /// <summary>
        /// Creates the type's list on first use, then refuses a delegate already present (delegate
        /// equality compares method and target) by returning false; otherwise appends it and
        /// returns true. Listeners run in the order they were added.
        /// </summary>
        public bool VAddListener(HotFixCommandListenerDeleagate commandDelegate, HotFixCommandType type)
        {
            if (!m_lCommandListeners.ContainsKey(type))
            {
                m_lCommandListeners.Add(type, new List<HotFixCommandListenerDeleagate>());
            }
            IList<HotFixCommandListenerDeleagate> lListeners = m_lCommandListeners[type];

            for (int i = 0; i < lListeners.Count; i++)
            {
                if (commandDelegate == lListeners[i])
                    return false;
            }
            lListeners.Add(commandDelegate);
            return true;
        }

        /// <summary>
        /// Removes only the first matching delegate; returns false when the type was never
        /// registered or the delegate is absent. The type's key stays in the dictionary even when
        /// its list becomes empty.
        /// </summary>
        public bool VRemoveListener(HotFixCommandListenerDeleagate commandDelegate, HotFixCommandType type)
        {
            bool bRemoved = false;
            if (!m_lCommandListeners.ContainsKey(type))
            {
                return false;
            }
            IList<HotFixCommandListenerDeleagate> lListeners = m_lCommandListeners[type];
            if (lListeners != null)
            {
                for (int i = 0; i < lListeners.Count; i++)
                {
                    if (commandDelegate == lListeners[i])
                    {
                        lListeners.Remove(lListeners[i]);
                        bRemoved = true;
                        break;
                    }
                }
            }
            return bRemoved;
        }

        /// <summary>
        /// Dispatches synchronously to every listener of the command's type, in list order, without
        /// touching either queue; true means at least one listener ran, false means the type has no
        /// listeners.
        /// </summary>
        public bool VTriggerCommand(HotFixBaseCommandData pCommand)
        {
            bool bRecognized = false;
            List<HotFixCommandListenerDeleagate> commandListeners = null;
            if (m_lCommandListeners.TryGetValue(pCommand.VGetCommandType(), out commandListeners))
            {
                if (commandListeners != null && commandListeners.Count > 0)
                {
                    for (int i = 0; i < commandListeners.Count; i++)
                    {
                        HotFixCommandListenerDeleagate listener = commandListeners[i];
                        if (pCommand != null)
                        {
                            listener(pCommand);
                            bRecognized = true;
                        }
                    }
                }
            }
            return bRecognized;
        }

        /// <summary>
        /// Adds the command to the active queue only when its type already has a dictionary entry;
        /// a command of an unregistered type is dropped, which ensures VTick later finds a key for
        /// every queued type.
        /// </summary>
        public bool VQueueCommand(HotFixBaseCommandData pCommand)
        {
            if (m_nActiveQueue >= 0 && m_nActiveQueue < COMMANDMANAGER_NUM_QUEUES)
            {
                if (pCommand == null)
                {
                    return false;
                }

                List<HotFixCommandListenerDeleagate> commandListeners = null;
                if (m_lCommandListeners.TryGetValue(pCommand.VGetCommandType(), out commandListeners))
                    m_lQueues[m_nActiveQueue].Add(pCommand);
            }
            return false;
        }

        /// <summary>
        /// Removes commands of the type from the active queue only, so the list VTick is currently
        /// draining is not affected. Nothing is removed when the type has no listener entry.
        /// Stepping i back after RemoveAt keeps the element that shifted into slot i from being
        /// skipped.
        /// </summary>
        public bool VAbortCommand(HotFixCommandType type, bool allOfType)
        {
            bool bRemoved = false;
            if (m_nActiveQueue >= 0 && m_nActiveQueue < 2)
            {
                List<HotFixCommandListenerDeleagate> commandListeners = null;
                if (m_lCommandListeners.TryGetValue(type, out commandListeners) && commandListeners != null)
                {
                    List<HotFixBaseCommandData> queue = m_lQueues[m_nActiveQueue];
                    for (int i = 0; i < queue.Count; i++)
                    {
                        if (queue[i].VGetCommandType() == type)
                        {
                            queue.RemoveAt(i);
                            i--;
                            bRemoved = true;
                            if (!allOfType)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            return bRemoved;
        }
        /// <summary>
        /// Worked example: TickCount 1000 and _nMaxMillis 16 give a deadline of 1016. The deadline
        /// check runs after each command, so at least one queued command is processed whenever the
        /// queue is not empty.
        /// </summary>
        public bool VTick(int _nMaxMillis)
        {
            int x64nCurMillis = MyTools.TickCount();
            int nEndTimeMillis = (_nMaxMillis == kINFINITE) ? kINFINITE : (x64nCurMillis + _nMaxMillis);
            int nQueueToProcess = m_nActiveQueue;
            // Swapping first means listeners that queue commands while this tick drains
            // nQueueToProcess add them to the other list, so they run on the next tick instead of
            // lengthening this loop.
            m_nActiveQueue = (m_nActiveQueue + 1) % 2;
            if (m_lQueues[m_nActiveQueue] != null)
            {
                m_lQueues[m_nActiveQueue].Clear();
            }

            if (m_lQueues[nQueueToProcess] != null)
            {
                while (m_lQueues[nQueueToProcess].Count > 0)
                {
                    // Taking from the front keeps first-in, first-out order.
                    HotFixBaseCommandData pEvent = m_lQueues[nQueueToProcess][0];
                    m_lQueues[nQueueToProcess].RemoveAt(0);
                    HotFixCommandType type = pEvent.VGetCommandType();
                    // Indexed directly: VQueueCommand only admits types with an existing key and
                    // keys are never removed, so the lookup finds an entry.
                    IList<HotFixCommandListenerDeleagate> commandListeners = m_lCommandListeners[type];
                    if (commandListeners != null)
                    {
                        for (int i = 0; i < commandListeners.Count; i++)
                        {
                            HotFixCommandListenerDeleagate listener = commandListeners[i];
                            listener(pEvent);
                        }
                    }

                    x64nCurMillis = MyTools.TickCount();
                    if (_nMaxMillis != kINFINITE
                        && x64nCurMillis >= nEndTimeMillis)
                    {
                        break;
                    }

                } // end while

                // copy any remaining events to the "new" active queue
                bool queueFlushed = m_lQueues[nQueueToProcess].Count == 0;
                // Leftovers are appended after any commands listeners queued during this tick, so
                // next tick they run behind those.
                if (!queueFlushed)
                {
                    while (m_lQueues[nQueueToProcess].Count > 0)
                    {
                        HotFixBaseCommandData pEvent = m_lQueues[nQueueToProcess][0];
                        m_lQueues[nQueueToProcess].RemoveAt(0);
                        m_lQueues[m_nActiveQueue].Add(pEvent);
                    }
                }
                // True only when every command in the processed list was dispatched within the
                // budget.
                return queueFlushed;
            }
            return false;
        }
    }
}
