/*
 * Parses and rebuilds a semicolon-separated welcome line. SetSWelcome splits the line into three
 * parts: a welcome text, a list of protocol versions named by SRCP or SRCPOTHER parts, and any
 * other parts, which become Info. GetDataPointString joins welcome, versions and Info back into
 * one line. FResult is a scratch buffer used by both directions through AddToResult.
 */
using System;
using System.Collections.Generic;

namespace MoBaSRCP
{
    public class TSRCPDeviceWelcome : TSRCPBaseDevice
    {
        protected TSRCPCmd FOwner;    
        /// <summary>
        /// The first entry is written as the SRCP version and later ones as SRCPOTHER.
        /// </summary>
        private readonly List<TSRCPCommandVersion> FVersions = new List<TSRCPCommandVersion>();
        private string FInfo = "";
        private string FResult = "";
        private string FWelcome = "";

        public TSRCPDeviceWelcome(TSRCPCmd AOwner) : base(AOwner)
        {
            FOwner = AOwner;
        }

        public string Welcome
        {
            get
            {
                return FWelcome;
            }
            set
            {
                FWelcome = value;
            }
        }

        public string Info
        {
            get
            {
                return FInfo;
            }
            set
            {
                FInfo = value;
            }
        }

        public int VersionCount
        {
            get
            {
                return GetVersionCount();
            }
        }

        public TSRCPCommandVersion GetVersions(int Index)
        {
            return FVersions[Index];
        }

        private void SetVersions(int Index, TSRCPCommandVersion Value)
        {
            FVersions[Index] = Value;
        }

        private int GetVersionCount()
        {
            return FVersions.Count;
        }

        /// <summary>
        /// Skips empty parts and puts a semicolon only between non-empty ones: adding "" then "a"
        /// then "b" gives "a" and then "a;b".
        /// </summary>
        private void AddToResult(string S)
        {
            if (S != "")
            {
                if (FResult != "")
                {
                    FResult = FResult + ";" + S;
                }
                else
                {
                    FResult = S;
                }
            }
        }

        /// <summary>
        /// An empty list gives an empty string, which AddToResult then drops.
        /// </summary>
        private string GetSVersions()
        {
            string res = "";

            for (int i = 0; i < GetVersionCount(); i++)
            {
                TSRCPCommandVersion ver = FVersions[i];
                if (i == 0)
                {
                    res = "SRCP " + Owner.SRCPTabls.VersionInfos[(int)ver].Desc;
                }
                else
                {
                    res = res + ";SRCPOTHER " + Owner.SRCPTabls.VersionInfos[(int)ver].Desc;
                }
            }
            return res;
        }

        /// <summary>
        /// NUL characters at either end are stripped; text empty after that returns false, with the
        /// versions already cleared. Each part's first word is upper-cased and compared with the
        /// keys. On a match, the text after the key and one separator is parsed as a version. A
        /// first part matching no key becomes the welcome text, and later ones go to Info. "Hi;SRCP
        /// 0.8.2;extra" gives welcome "Hi", one version and Info "extra". Each part advances c
        /// exactly once.
        /// </summary>
        private bool SetSWelcome(string S)
        {
            string[] keys = { "SRCPOTHER", "SRCP" };
            bool res = true;
            FResult = "";
            ClearVersionList();
            int c = 0;
            S = S.Trim(new Char[] { '\0' });
            if (S == "")
            {
                return false;
            }
            String[] texts = S.Split(new Char[] { ';' });
            do
            {
                for (int i = 0; i < keys.Length; i++)
                {
                    int lenKey = keys[i].Length;
                    // A key counts only as a whole word, so "SRCPServer" is not taken for "SRCP".
                    String S1 = texts[c].Trim().Split(' ')[0];
                    if (System.String.CompareOrdinal(keys[i], S1.ToUpper()) == 0)
                    {
                        S1 = texts[c].Substring(lenKey + 1);
                        S1 = S1.Trim();
                        AddVersion(Owner.VersionStringToVersion(S1));
                        c++;
                        break;
                    }
                    else
                    {
                        if (i == (keys.Length - 1))
                        {
                            if (c == 0)
                            {
                                FWelcome = texts[c];
                            }
                            else
                            {
                                AddToResult(texts[c]);
                            }
                            c++;
                        }
                    }
                }
            } while (c < texts.Length);

            FInfo = FResult;
            return res;
        }

        public override void SetDefaultData()
        {
            ClearVersionList();
            FWelcome = "";
            FInfo = "";
            FResult = "";
        }

        /// <summary>
        /// Rebuilds the line from welcome, versions and Info and replaces anything already in S
        /// with it; other data points write nothing.
        /// </summary>
        public override void GetDataPointString(TSRCPDataPoint DP, TSRCPString S)
        {
            if (DP == TSRCPDataPoint.dpAddData)
            {
                FResult = "";
                AddToResult(FWelcome);
                AddToResult(GetSVersions());
                AddToResult(FInfo);
                S.Clear();
                S.Add(FResult);
            }
        }

        public override bool SetDataPointString(TSRCPDataPoint DP, string S)
        {
            bool res = false;
            switch (DP)
            {
                case TSRCPDataPoint.dpAddData:
                    res = SetSWelcome(S);
                    break;
                default:
                    break;
            }
            return res;
        }

        public void ClearVersionList()
        {
            FVersions.Clear();
        }

        public void AddVersion(TSRCPCommandVersion V)
        {
            FVersions.Add(V);
        }
    }
}
