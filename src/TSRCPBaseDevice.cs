using System;

namespace MoBaSRCP
{
    /// <summary>
    /// Elternknoten für SRCP-Objekte
    /// </summary>
    public class TSRCPBaseDevice
    {
        /// <summary>
        /// interne Gerätegruppen-Objekt-Instanz
        /// </summary>
        protected TSRCPDeviceGroup FDevGroup;
        /// <summary>
        /// interne Besitzer-Objekt-Instanz
        /// </summary>
        protected TSRCPCmd owner;

        /// <summary>
        /// Konstruktor 
        /// </summary>
        /// <param name="Owner">Besitzeradresse</param>
        public TSRCPBaseDevice(TSRCPCmd Owner)
        {
            // The properties below keep no state of their own and forward to owner, so owner must
            // not be null when they are used.
            owner = Owner;
        }

        /// <summary>
        /// gibt die Gerätegruppe zurück
        /// </summary>
        public TSRCPDeviceGroup DeviceGroup
        {
            get
            {
                // The stored group is reported only while it equals the owner's current group;
                // otherwise the result is dgInvalid.
                if(owner.DeviceGroup == FDevGroup)
                    return FDevGroup;
                else
                    return TSRCPDeviceGroup.dgInvalid;
                
            }
        }

        /// <summary>
        /// setze den SRCP-Meldungstyp
        /// </summary>
        public TSRCPCommandType CommandType
        {
            // Reads and writes go straight to the owner's command type.
            set { owner.CommandType = value; }
            get { return owner.CommandType; }
        }

        /// <summary>
        /// setze den Zeitstempel
        /// </summary>
        public TSRCPTimeStamp TimeStamp
        {
            set { owner.TimeStamp = value; }
            get { return owner.TimeStamp; }
        }

        /// <summary>
        /// setze den SRCP-Hardwarebus
        /// </summary>
        public int Bus
        {
            set { owner.Bus = value; }
            get { return owner.Bus; }
        }

        /// <summary>
        /// gibt die Besitzeradresse zurück
        /// </summary>
        public TSRCPCmd Owner
        {
            get
            {
                return owner;
            }
        }

        /// <summary>
        /// setzt die Defaultdaten des SRCP-Meldung
        /// </summary>
        public virtual void SetDefaultData()
        {

        }

        /// <summary>
        /// gibt die Parameterliste (Interpretation) des SRCP-Meldung als String zurück
        /// </summary>
        public virtual string GetParameterList()
        {
            // The empty string means there is no parameter list to show.
            return "";
        }

        /// <summary>
        /// SRCP-Datenpunkt des SRCP-Meldung als String aus der Version VZ0206 zurückgeben
        /// </summary>
        /// <param name="DP">Datenpunkt (VZ0206)</param>
        /// <param name="S">SRCP-Meldung</param>
        public virtual void GetDataPointString(TSRCPDataPoint DP, TSRCPString S)
        {

        }

        /// <summary>
        /// setze SRCP-Datenpunkt aus der Version VZ0206 an Hand eines Strings
        /// </summary>
        /// <param name="DP">Datenpunkt (VZ0206)</param>
        /// <param name="S">SRCP-Meldung</param>
        public virtual bool SetDataPointString(TSRCPDataPoint DP, string S)
        {
            // Every data point is rejected by default. Subclasses pass unknown points here, so an
            // unhandled point makes parsing return false.
            return false;
        }

        /// <summary>
        /// prüft ob der nächste Datenpunkt in der Version VZ0206 definiert ist
        /// </summary>
        /// <param name="DP">Datenpunkt (VZ0206)</param>
        public virtual bool CheckNextDataPoint(TSRCPDataPoint DP)
        {
            // By default every data point is expected next; subclasses return false to skip points
            // that don't apply.
            return true;
        }

        /// <summary>
        /// initialisiere die Prüfung des SRCP-Meldung
        /// </summary>
        public virtual void InitInterpretation()
        {

        }

        /// <summary>
        /// erst wenn alle Daten eingelesen sind und der \n kommt wird überprüft ob alle notwendigen Datenpunkte gesetzt wurden bzw. alles korrekt eingelesen wurde
        /// </summary>
        public virtual bool EndOfData(string S)
        {
            // By default, trailing data after the last data point is accepted without checks.
            return true;
        }

    }
}
