/*
 * Reads and writes the device-group data of a command, holding either one chosen group or a list
 * of groups. The shared owner command supplies the command type, the group-name table and
 * group-name parsing. This class reads that type and may set it to ctInvalid when the data does
 * not fit. Incoming words fill the state one at a time through SetDataPointString or all at once
 * through EndOfData, and GetDataPointString turns the same state back into text.
 */
using System;
using System.Net.Sockets;
using System.Collections;

namespace MoBaSRCP
{
    public class TSRCPDeviceDescription : TSRCPAddressedDevice
    {
        /// <summary>
        /// The single group a command is about; dgInvalid means none is chosen, which switches both
        /// reading and writing to the list form.
        /// </summary>
        private TSRCPDeviceGroup FDescriptionDevGroup;
        /// <summary>
        /// Same command object handed to the base constructor; its CommandType is read on nearly
        /// every call here and may be set to ctInvalid by this class.
        /// </summary>
        protected TSRCPCmd FOwner;
        /// <summary>
        /// Groups stay in the order they were added, duplicates included, and are written out in
        /// that order.
        /// </summary>
        private readonly ArrayList FDevGroupList = new ArrayList(); // of TSRCPDeviceGroup

        public TSRCPDeviceDescription(TSRCPCmd AOwner) : base(AOwner)
        {
            FOwner = AOwner;
        }

        public TSRCPDeviceGroup DescriptionDevGroup
        {
            get
            {
                return FDescriptionDevGroup;
            }
            set
            {
                SetDescriptionDevGroup(value);
            }
        }

        public int DevGroupListCount
        {
            get
            {
                return GetDevGroupListCount();
            }
        }

        private void SetDescriptionDevGroup(TSRCPDeviceGroup Value)
        {
            FDescriptionDevGroup = Value;
        }

        /// <summary>
        /// An index at or past Count yields dgInvalid rather than an exception.
        /// </summary>
        public TSRCPDeviceGroup GetDevGroupList(int Index)
        {
            if (Index < FDevGroupList.Count)
            {
                return (TSRCPDeviceGroup)FDevGroupList[Index];
            }
            return TSRCPDeviceGroup.dgInvalid;
        }

        /// <summary>
        /// An index at or past Count is ignored, so this only replaces entries and never grows the
        /// list; AddDeviceGroup grows it.
        /// </summary>
        public void SetDevGroupList(int Index, TSRCPDeviceGroup Value)
        {
            if (Index < FDevGroupList.Count)
            {
                FDevGroupList[Index] = Value;
            }
        }

        private int GetDevGroupListCount()
        {
            return FDevGroupList.Count;
        }

        /// <summary>
        /// Joins each group's table description with a leading space, then trims, so groups
        /// described as A and B give " A B" and then "A B". A GET yields an empty string. After an
        /// INFO INIT list is written, the owner's type becomes ctInvalid.
        /// </summary>
        private string GetSDevGroupList()
        {
            string res = String.Empty;
            if (FOwner.CommandType != TSRCPCommandType.ctGet)
            {
                foreach (TSRCPDeviceGroup TSRCPDeviceGroupItem in FDevGroupList)
                {
                    TSRCPDevGroupTranslate devGroup = FOwner.SRCPTabls.DeviceGroups[(int)TSRCPDeviceGroupItem];
                    res = res + " " + devGroup.Desc;
                }
                if (FOwner.CommandType == TSRCPCommandType.ctInfoInit)
                {
                    FOwner.CommandType = TSRCPCommandType.ctInvalid;
                }
            }
            res = res.Trim();
            return res;
        }

        /// <summary>
        /// Returns true in every case; an unknown group name is not added and shows up only as the
        /// owner's command type turning ctInvalid.
        /// </summary>
        private bool SetSDevGroupList(String S)
        {
            TSRCPDeviceGroup devGroup = FOwner.DevGroupStringToDeviceGroup(S);
            if (devGroup == TSRCPDeviceGroup.dgInvalid)
            {
                FOwner.CommandType = TSRCPCommandType.ctInvalid;
            }
            else
            {
                AddDeviceGroup(devGroup);
            }
            return true;
        }

        /// <summary>
        /// An empty string leaves the chosen group as it was and succeeds; an unknown name stores
        /// dgInvalid, which also clears the choice, and returns false.
        /// </summary>
        private bool SetSDescriptionDevGroup(String S)
        {
            bool res = true;
            if (S != "")
            {
                FDescriptionDevGroup = FOwner.DevGroupStringToDeviceGroup(S);
                if (FDescriptionDevGroup == TSRCPDeviceGroup.dgInvalid)
                {
                    res = false;
                }
            }
            return res;
        }

        /// <summary>
        /// A GET appends only the chosen group's description. Any other command empties the buffer
        /// and fills it with the owner's whole command built for the chosen group, then sets the
        /// owner's data-point position to 10.
        /// </summary>
        private void GetAddDevGroupString(TSRCPString S)
        {
            if (FOwner.CommandType == TSRCPCommandType.ctGet)
            {
                TSRCPDevGroupTranslate devGroup = FOwner.SRCPTabls.DeviceGroups[(int)(FDescriptionDevGroup)];
                S.Add(devGroup.Desc);
            }
            else
            {
                S.Clear();
                FOwner.DeviceGroup = FDescriptionDevGroup;
                S.NewValue = FOwner.GetCommand();
                FOwner.DPPosition = 10;
            }
        }

        /// <summary>
        /// Both parts must be cleared before reuse, since a group left from an earlier command
        /// would send reading and writing down the single-group branch.
        /// </summary>
        public override void SetDefaultData()
        {
            ClearDevGroupList();
            FDescriptionDevGroup = TSRCPDeviceGroup.dgInvalid;
        }

        /// <summary>
        /// With no group chosen, the list of groups is written; a GET writes none, as it asks for
        /// the whole bus. A chosen group makes an INFO GET or GUESS invalid, as those replies carry
        /// only the list; any other command writes it through GetAddDevGroupString.
        /// </summary>
        public override void GetDataPointString(TSRCPDataPoint DP, TSRCPString S)
        {
            if (TSRCPDeviceGroup.dgInvalid == FDescriptionDevGroup)
            {
                switch (DP)
                {
                    case TSRCPDataPoint.dpAddDevGroup:
                        S.Add(GetSDevGroupList());
                        break;
                    default:
                        break;
                }
            }
            else
            {
                if (FOwner.CommandType == TSRCPCommandType.ctInfoGet || FOwner.CommandType == TSRCPCommandType.ctInfoGuess)
                {
                    FOwner.CommandType = TSRCPCommandType.ctInvalid;
                }
                else
                {
                    switch (DP)
                    {
                        case TSRCPDataPoint.dpAddDevGroup:
                            GetAddDevGroupString(S);
                            break;
                        default:
                            base.GetDataPointString(DP, S);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// During INFO GET or GUESS a group word is added to the list only while no single group is
        /// chosen; other commands take it as the single group. Data points handed to the base class
        /// report false here.
        /// </summary>
        public override bool SetDataPointString(TSRCPDataPoint DP, string S)
        {
            bool ok = false;
            if (FOwner.CommandType == TSRCPCommandType.ctInfoGet || FOwner.CommandType == TSRCPCommandType.ctInfoGuess)
            {
                if (FDescriptionDevGroup == TSRCPDeviceGroup.dgInvalid)
                {
                    switch (DP)
                    {
                        case TSRCPDataPoint.dpAddDevGroup:
                            ok = SetSDevGroupList(S);
                            break;
                        default:
                            break;
                    }
                }
            }
            else
            {
                switch (DP)
                {
                    case TSRCPDataPoint.dpAddDevGroup:
                        ok = SetSDescriptionDevGroup(S);
                        break;
                    default:
                        base.SetDataPointString(DP, S);
                        break;
                }
            }
            return ok;
        }

        /// <summary>
        /// Reads the text as space-separated group words, adding each in turn, with the Trim after
        /// each word absorbing runs of spaces. "  A  B " trims to "A  B", adds A, trims "  B" to
        /// "B", adds B and stops. Returns true if at least one word was read.
        /// </summary>
        public override bool EndOfData(String S)
        {
            bool res = false;
            S = S.Trim();
            while (S != "")
            {
                string[] texts = S.Split(' ');

                S = S.Remove(0, texts[0].Length);
                SetSDevGroupList(texts[0]);
                S = S.Trim();
                res = true;
            }
            return res;
        }

        public void ClearDevGroupList()
        {
            FDevGroupList.Clear();
        }
        public void AddDeviceGroup(TSRCPDeviceGroup DG)
        {
            FDevGroupList.Add(DG);
        }
    }
}
