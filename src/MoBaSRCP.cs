using System;
using System.Text;
using System.Timers;
using System.Net.Sockets;
using System.Runtime.Remoting.Messaging;

namespace MoBaSRCP
{
    #region Enumerationen

    /// <summary>
    /// Fahrtrichtungen
    /// </summary>
    public enum TMoBaDriveMode
    {
        /// <summary>
        /// This is the library's own set of directions, separate from TSRCPDriveMode. It also has
        /// change and next, which that enum lacks, so the two do not map one to one.
        /// </summary>
        mdmForward,             // Vorwärts
        mdmBackwards,           // Rückwärts
        mdmChange,              // Wechsel
        mdmEmergencyStop,       // Nothalt
        mdmNext,                // Nächste
        mdmInvalid              // Ungültige
    };

    /// <summary>
    /// Einzel- oder Sammelmelder
    /// </summary>
    enum TMoBaFeedbackEventMode
    {
        /// <summary>
        /// This enum is internal, unlike the others here, so it cannot appear in any public
        /// signature.
        /// </summary>
        femSingle,              // Einzelmelder
        femShared               // Sammelmelder
    };

    /// <summary>
    /// Protokolle bezeichnen die verwendeten Datenformate des Decoders.
    /// </summary>
    public enum TMoBaProtocolBase
    {
        /// <summary>
        /// The member order differs from TSRCPProtocols: this enum starts with mpbCustom and has no
        /// server-chosen entry. Converting between them by numeric cast would therefore pick the
        /// wrong protocol.
        /// </summary>
        mpbCustom,              // Benutzerdefinierter Einsatz
        mpbAnalog,              // Analoger Betrieb
        mpbFleischmann,         // Fleischmann DCC
        mpbLoconet,             // Loconet
        mpbMotorola,            // Motorola
        mpbNMRA,                // NMRA DCC
        mpbSelectrix,           // Selectrix
        mpbZimo                 // Zimo Adressstruktur
    };


    /// <summary>
    /// Status des SRCP-Servers
    /// </summary>
    public enum TMoBaSRCPState
    {
        /// <summary>
        /// This is the library-side state and is distinct from TSRCPServerState, which reports the
        /// server's own condition.
        /// </summary>
        mssInitialized,         // Server nach einer Initialisierung in Betrieb
        mssActivNoRead,         // Server betriebsbereit
        mssUninitilized,        // Server nicht initialisiert
        mssTerminated           // Der Server wurde beendet
    };

    /// <summary>
    /// This overlaps TSRCPConnectionModeType but has no invalid member, so a failed mode lookup
    /// cannot be expressed in this type.
    /// </summary>
    public enum TSRCPClientMode
    {
        cmInfo,                 // Infomodus
        cmCommand               // Befehlsmodus
    }
    /// <summary>
    /// SRCP-Befehlsklasse
    /// </summary>
    public enum TSRCPCommandClass
    {
        ccCommand,              // Basisbefehl
        ccAnswer                // Antwort
    }

    /// <summary>
    /// Alle für die Kommunikation mit dem SRCP-Server möglichen Befehle
    /// </summary>
    public enum TSRCPCommandType
    {
        ctCommands,             // Liste der Befehle eröffnen
        ctGet,                  // Befehl zum Erfragen von Daten
        ctSet,                  // Befehl zum Setzen von Daten
        ctCheck,                // Internen Fehler probieren zu beheben
        ctWait,                 // Nächster Befehl wird kurzfristig ausgeführt
        ctInit,                 // Gerät (Decoder/Melder) initialsieren
        ctTerm,                 // Gerät deaktivieren
        ctReset,                // SRCP-Server neustarten
        ctVerify,               // Gerätedaten verifizieren
        ctHandshake,            // Unterstützte Protokoll aushandeln
        ctGo,                   // Protokoll OK, aber nächste Antwort senden
        ctSetVersion,           // Protokollversion wählen
        ctSetMode,              // Verbindungsmodus wählen
        ctAnswer,               // Gerätedatenantwort
        ctWelcome,              // Begrüßung
        ctInfoGet,              // Gerätedaten empfangen
        ctInfoInit,             // Gerät initialisiert
        ctInfoTerm,             // Gerät deaktiviert
        ctInfoGuess,            // Decoder erkannt
        ctConfirmation,         // Bestätigung
        ctCmdOK,                // Befehl erfolgreich abgearbeitet
        ctCmdOKGo,              // Befehl erfolgreich abgearbeitet, weiter mit nächster Antwort
        ctOKProtocol,           // Handshake wurde erfolgreich durchgeführt
        ctOKConnectionMode,     // Der Server unterstützt zumindest einen Teil des gesendeten Protokolls
        /// <summary>
        /// As declared, every member after ctErrorStart and before ctInvalid is an error answer,
        /// and every member before it is a request or a positive answer. New error codes belong
        /// inside this span to keep that grouping.
        /// </summary>
        ctErrorStart,           // Fehlerbeginn
        ctEUnsupportedProtocol, // Das Protokoll wird nicht unterstützt
        ctEUnsupportedConnectionMode,// Dieser Verbindungsmodus wird nicht unterstützt
        ctEUnsufficientData,    // Zu wenige Daten; Fehler in der Parameterformatierung
        ctEUnknownCommand,      // Unbekannter Befehl
        ctEUnknownValue,        // Unbekannter Wert
        ctEWrongValue,          // Falscher Wert
        ctETempProhibited,      // Momentan wechelseitige Sperrung
        ctEDeviceLocked,        // Gerät momentan bereits blockiert
        ctEForbidden,           // Einstellung für diesen Bus nicht möglich
        ctENoData,              // Keine Daten
        ctETimeout,             // Zeitüberschreitung
        ctEListToLong,          // Gerätelist zu lang
        ctEListToShort,         // Gerätelist zu kurz
        ctEUnsupportedDevProtocol,// Gerät nicht für dieses Protokoll
        ctEUnsuppportedDevice,  // Gerät nicht unterstützt
        ctEUnsupportedDevGroup, // Gerätegruppe nicht unterstützt
        ctEUnsuppotedOperation, // Operation nicht unterstützt
        ctEDeviceReinitialized, // Gerät wurde zu früh reinitialisiert
        ctENotSupported,        // Funktionalität nicht implementiert
        ctEUnspecifiedError,    // Fehler nicht spezifiziert
        ctEOutOfRessources,     // Ressourcenprobleme
        /// <summary>
        /// The fallback member stays last so adding codes above it does not change its meaning.
        /// </summary>
        ctInvalid               // Befehl unbekannt
    };

    /// <summary>
    /// mögliche SRCP-Versionen
    /// </summary>
    public enum TSRCPCommandVersion
    {
        /// <summary>
        /// cvUnknown is the fallback when a version string matches neither listed release.
        /// </summary>
        cv073,                  // SRCP 0.7.3
        cv082,                  // SRCP 0.8.2
        cvUnknown               // unbekannt
    }

    /// <summary>
    /// Verbindungsmodi zwischen SRCP-Server und -Klienten
    /// </summary>
    public enum TSRCPConnectionModeType
    {
        cmtInfo,                // Infomodus
        cmtCommand,             // Befehlsmodus
        cmtInvalid              // ungültig
    }

    /// <summary>
    /// Datensegmente einer SRCP-Nachricht
    /// </summary>
    public enum TSRCPDataPoint
    {
        /// <summary>
        /// Each member names one field position or meaning inside a parsed message. dpDummy fills
        /// slots that carry no used value.
        /// </summary>
        dpTimeStamp,            // Zeitstempel
        dpResponseCode,         // Code der Antwort an den Klienten
        dpCommand,              // Ein- oder Ausgabe
        dpAnswerType,           // Antwortart
        dpDevGroup,             // Gerätegruppe
        dpBusAddress,           // Busnummer
        dpParameter,            // Funktion
        dpAddData,              // Zusatzdaten
        dpInit,                 // Initialiserung
        dpTerm,                 // Terminierung
        dpAddress,              // Adresse an den Bus
        dpProtocol,             // Protokoll des Busses
        dpSubProtocol,          // Subprotokoll des Busses
        dpSpeedStep,            // Geschwindigkeitsstufe
        dpSpeedSteps,           // Geschwindigkeitsstufenanzahl
        dpFunctionCount,        // Gesamtzahl der unterstützten Lokfunktionen
        dpDriveMode,            // Fahrtrichtung
        dpSpeed,                // Geschwindigkeit
        dpMaxSpeed,             // Maximalgeschwindigkeit
        dpFunction,             // Funktion
        dpPort,                 // Ports eines GA-Decoders
        dpValue,                // Wert
        dpDelay,                // Verzögerung zum Aufruf
        dpType,                 // Typ
        dpTypeAddress,          // Lokadresse (an den Bus)
        dpAddDevGroup,          // Zusätzliche Geräteparameter
        dpSessionID,            // Klientennummer
        dpPwrStatus,            // Stromstatus
        dpFX,                   // Zeitintervall im Realzeitbetrieb
        dpFY,                   // Realzeitbetriebsfaktor
        dpJulDay,               // Julianischer Tag
        dpHour,                 // Stunde
        dpMinute,               // Minute
        dpSecond,               // Sekunden
        dpState,                // Zustand eines Accessoires
        dpExtendedCmd,          // erweiterter Befehl
        dpSRCP,                 // Bezeichnung SRCP
        dpVersion,              // Version
        dpMode,                 // Infomodus
        dpDummy                 // Platzhalter
    }

    /// <summary>
    /// Gerätegruppen des SRCP-Protokolls
    /// </summary>
    public enum TSRCPDeviceGroup
    {
        /// <summary>
        /// dgInvalid is the fallback when a group name cannot be matched.
        /// </summary>
        dgFeedback,             // Melder
        dgAccessoire,           // Accessoires
        dgLoco,                 // Lokomotiven
        dgServiceMode,          // Programmiergleis
        dgLock,                 // Sperrung
        dgPower,                // Stromversorgung
        dgTime,                 // Zeitvorgabe
        dgSession,              // Klientensitzung
        dgDescription,          // Beschreibung des Servers/der einzelnen Geräte
        dgServer,               // Serverdienst
        dgHandshake,            // Handshake
        dgWelcome,              // Begrüßung
        dgInvalid               // ungültig
    }

    /// <summary>
    /// SRCP-Gerätezustände
    /// </summary>
    public enum TSRCPDeviceState
    {
        /// <summary>
        /// The members are listed in lifecycle order, from initializing through active to
        /// terminated.
        /// </summary>
        sdsInitializing,        // Gerät wird gerade initialisiert
        sdsInitialized,         // Gerät wurde gerade initialisiert
        sdsActiv,               // Gerät ist einsatzfähig
        sdsTerminating,         // Gerät wird gerade terminiert
        sdsTerminated           // Gerät wurde gerade abgeschaltet
    }

    /// <summary>
    /// SRCP-Lokfahrtrichtungen
    /// </summary>
    public enum TSRCPDriveMode
    {
        /// <summary>
        /// The numbers in the member comments are the implicit enum values, which follow
        /// declaration order. Inserting or reordering members shifts every value after that point,
        /// so the comments and any numeric use of this enum would no longer match.
        /// </summary>
        dmNoChange,             // 0: Fahrtrichtung unverändert
        dmForward,              // 1: Vorwärts
        dmBackwards,            // 2: Rückwärts
        dmEmergencyStop,        // 3: Nothalt
        dmInvalid               // 4: ungültige Fahrtrichtung
    }

    /// <summary>
    /// SRCP-Event-Modi
    /// </summary>
    public enum TSRCPEventMode
    {
        /// <summary>
        /// This enum sets how widely an event request applies, from a single device up to every
        /// device of its kind.
        /// </summary>
        semExact,               // zu einem bestimmten Melder/GA-Decoder
        semBus,                 // zu allen Geräten eines Busses
        semAll                  // zu allen Meldern/GA-Decodern
    }

    /// <summary>
    /// SRCP-Protokolle
    /// </summary>
    public enum TSRCPProtocols
    {
        /// <summary>
        /// The values 0 to 7 follow declaration order, as noted per member. Add new protocols only
        /// before spInvalid, and never between numbered members, or the stated numbers stop
        /// holding.
        /// </summary>
        spAnalog,               // 0: Analoger Gleisbetrieb
        spFleischman,           // 1: Fleischmann Digital
        spLoconet,              // 2: Loconet
        spMotorola,             // 3: Motorola
        spNMRA,                 // 4: NMRA-Digital
        /// <summary>
        /// With this value the choice of protocol is left to the server instead of being fixed by
        /// the client.
        /// </summary>
        spProtByServer,         // 5: Serverauswahl des Protokolls
        spSelectrix,            // 6: Selectrix
        spZimo,                 // 7: Zimo Adressstruktur
        /// <summary>
        /// The fallback member is kept last so it never takes over a number that a real protocol
        /// already uses.
        /// </summary>
        spInvalid               // ungültiges Protokoll
    }

    /// <summary>
    /// Status des SRCP-Servers
    /// </summary>
    public enum TSRCPServerState
    {
        /// <summary>
        /// ssInvalid is the fallback for a state the client cannot read.
        /// </summary>
        ssRunning,              // Betriebsbereit
        ssResetting,            // Der SRCP-Server wird zurückgesetzt
        ssTerminating,          // Der SRCP-Server wird beendet
        ssInvalid               // ungültiger Status
    }

    /// <summary>
    /// Möglichkeiten des Zugriffes auf SRCP-Dekoder
    /// </summary>
    public enum TSRCPServiceModeType
    {
        /// <summary>
        /// The three members choose byte, bit or register access when programming a decoder in
        /// service mode.
        /// </summary>
        smtCV,                  // Bytezugriff auf SM-Decoder
        smtCVBit,               // Bitzugriff auf SM-Decoder
        smtReg,                 // Registerzugriff auf SM-Decoder
        smtInvalid              // unbekannter Zugriffstyp
    }

    /// <summary>
    /// Möglicher Typ bei Generierung eines Zeitstempels
    /// </summary>
    public enum TSRCPTimeStampType
    {
        /// <summary>
        /// The type picks the moment that the generated timestamp marks.
        /// </summary>
        ststData,               // generell
        ststInit,               // zu Beginn einer Initiialisierung
        ststLock                // zu Beginn einer Blockierung
    }
    #endregion

    #region Public Typen
    /// <summary>
    /// These are the public callback signatures. Each passes the raising object plus the affected
    /// device, except the log, simple and socket delegates.
    /// </summary>
    public delegate void TMoBaSRCPAccessoireDel(object Sender, TMoBaSRCPSolenoid ASolenoid);
    public delegate void TMoBaSRCPBusDel(object Sender, TMoBaSRCPBus ABus);
    public delegate void TMoBaSRCPFeedbackDel(object Sender, TMoBaSRCPFeedback AFeedback);
    public delegate void TMoBaSRCPLocoDel(object Sender, TMoBaSRCPLoco ALoco);
    public delegate void TMoBaSRCPLogDel(string Log);
    public delegate void TMoBaSRCPSimpleDel(object Sender);
    /// <summary>
    /// This one receives the socket itself rather than a sender object, so a handler can act on the
    /// connection directly.
    /// </summary>
    public delegate void TMoBaSRCPSocketDisConDel(Socket sock);
    #endregion

    #region interne Typen
    /// <summary>
    /// The flag is passed by ref so a handler can report back to the caller whether a change
    /// happened.
    /// </summary>
    internal delegate void TChangeQueryDel(object Sender, ref bool AChanged);
    /// <summary>
    /// The callback is passed in together with its activation time, so the handler decides when and
    /// whether to invoke it.
    /// </summary>
    internal delegate void TMoBaTimerCallback(object Sender, long ActivationTime, EventHandler Callback);
    #endregion
}
