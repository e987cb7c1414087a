/*
 * Moves guide progress between the server and the shared GameData save. InitByMsg reads the
 * server's key/value entries into local state, while AddGuideStep and the bGuideover setter change
 * local state and push the matching entry back through SendCientSaveData. Guide steps travel as
 * one colon-separated string under Key_Guide.
 */
using Proto.HotFix;
using System;
using System.Collections.Generic;


namespace HotFix
{ 
    public class HotFixGameData : HotFixSingleton<HotFixGameData>
    {
        public string secureStr = "";
        public void InitByMsg(InitClientSaveData_S2C msg)
        {
            for (int i = 0; i < msg.LtPlayerClientVO.Count; i++)
            {
                string str = msg.LtPlayerClientVO[i].Clientags;
                switch (msg.LtPlayerClientVO[i].Id)
                {
                    // The value is parsed as an integer: "1" sets the flag true, "0" sets it
                    // false, and text that is not a number leaves the flag unchanged.
                    case ClientSaveDataKey.Key_Guideover:
                        int nV = 0;
                        if (int.TryParse(str, out nV))
                        {
                            Singleton<GameData>.Instance.m_aSaveData.bGuideover = nV > 0 ? true : false;

                        }
                        break;
                    case ClientSaveDataKey.Key_Guide:
                        {
                            // Steps arrive in the format AddGuideStep writes, e.g. "3:7:" splits
                            // into "3", "7" and an empty piece; the empty piece fails TryParse and
                            // is skipped, so steps 3 and 7 are added.
                            string[] list = str.Split(':');
                            for (int j = 0; j < list.Length; j++)
                            {
                                int nStep = 0;
                                if (int.TryParse(list[j], out nStep))
                                {
                                    Singleton<GameData>.Instance.AddGuideStep(nStep);

                                }
                            }
                        }

                        break;
                    default:
                        break;
                }
            }
        }

        public bool bGuideover
        {
            get { return Singleton<GameData>.Instance.m_aSaveData.bGuideover; }
            set
            {
                Singleton<GameData>.Instance.m_aSaveData.bGuideover = value;
                SendCientSaveData(ClientSaveDataKey.Key_Guideover, 1.ToString());
            }
        }

 

        public bool HavGuideStep(T_GuideStep eStep)
        {
            return Singleton<GameData>.Instance.HavGuideStep((int)eStep);
        }

        public void AddGuideStep(T_GuideStep eStep)
        {
            Singleton<GameData>.Instance.AddGuideStep((int)eStep);
            // Reaching Task_End also marks the guide finished, which sends a separate
            // Key_Guideover message before the step list.
            if (eStep == T_GuideStep.Task_End)
            {
                bGuideover = true;
            }

            // The full step list is rebuilt on each call, each step followed by a colon, so the
            // server receives the complete set rather than only the new step.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (int guide in Singleton<GameData>.Instance.m_aSaveData.m_ltGuideStep)
            {
                sb.Append(guide.ToString());
                sb.Append(":");
            }

            SendCientSaveData(ClientSaveDataKey.Key_Guide, sb.ToString());
        }

        public void RemoveGuideStep(T_GuideStep eStep)
        {
            // Changes only local data; no save message is sent from here.
            Singleton<GameData>.Instance.RemoveGuideStep((int)eStep);
        }

        public void SendCientSaveData(int nKey, string strValue)
        {
            // Wraps one key/value entry in a single-item list and sends it over the TCP socket
            // under the ClientSaveDataC2S id.
            ClientSaveData_C2S msg = new ClientSaveData_C2S();
            PlayerClientVO playerClient = new PlayerClientVO();
            playerClient.Id = nKey;
            playerClient.Clientags = strValue;
            msg.LtPlayerClientVO.Add(playerClient);
            NetEngine.TcpSocket.Instance.SendMessage((int)HotFixCmdEnum.ClientSaveDataC2S, msg);
        }


        public void InitChuangguangData(int nMaxMainLv, int nMaxLv, int nMainLv, int nLv, List<int> lt, bool bfirstPass)
        {
            Singleton<GameData>.Instance.InitChuangguangData(nMaxMainLv, nMaxLv, nMainLv, nLv, lt, bfirstPass);

        }

    }
}
