using System;

namespace MoBaSRCP
{
    /// <summary>
    /// SRCP-Meldung für POWER
    /// </summary>
    public class TSRCPDevicePower : TSRCPBaseDevice
    {
        /// <summary>
        /// interne Besitzer - Instanz
        /// </summary>
        protected TSRCPCmd FOwner;
        /// <summary>
        /// interne PowerStatus - Instanz
        /// </summary>
        private bool FPowerOn;

        /// <summary>
        /// Konstruktor 
        /// </summary>
        /// <param name="AOwner">Besitzeradresse</param>
        public TSRCPDevicePower(TSRCPCmd AOwner)
            : base(AOwner)
        {
            FOwner = AOwner;
        }


        /// <summary>
        /// PowerOn - Eigenschaft
        /// </summary>
        public bool PowerOn
        {
            get
            {
                return FPowerOn;
            }

            set
            {
                FPowerOn = value;
            }
        }


        /// <summary>
        /// gibt den PowerStatus ON/OFF an
        /// </summary>
        private string GetSPowerOn()
        {
            // The power state is written as the words ON and OFF, matching what SetDataPointString
            // looks for.
            if (FPowerOn)
                return "ON";
            else
                return "OFF";
        }


        /// <summary>
        /// setzt die Defaultdaten des SRCP-Meldung
        /// </summary>
        public override void SetDefaultData()
        {
            // There is no own state to reset, so FPowerOn keeps its previous value.
            base.SetDefaultData();
        }

        /// <summary>
        /// gibt den PowerStatus an
        /// </summary>
        public override void GetDataPointString(TSRCPDataPoint DP, TSRCPString S)
        {
            // Only the power status is written; other data points add nothing.
            if (DP == TSRCPDataPoint.dpPwrStatus)
                S.Add(GetSPowerOn());
        }

        /// <summary>
        /// setzt den PowerStatus an
        /// </summary>
        public override bool SetDataPointString(TSRCPDataPoint DP, string S)
        {
            bool result = false;
            if (DP == TSRCPDataPoint.dpPwrStatus)
            {
                // This is a case-sensitive substring test: "on" is rejected, and any text
                // containing "ON" counts as on. Text with neither word returns false and leaves
                // the state unchanged.
                if (S.Contains("ON"))
                {
                    FPowerOn = true;
                    result = true;
                }
                else if (S.Contains("OFF"))
                {
                    FPowerOn = false;
                    result = true;
                }
            }
            else
            {
                // Any other data point marks the owner's command as ctEUnsufficientData and
                // returns false.
                FOwner.InternalSetCommandType(TSRCPCommandType.ctEUnsufficientData);
            }

            return result;
        }
    }
}
