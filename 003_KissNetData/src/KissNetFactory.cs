/*
 * Turns raw KISSnet text into typed telegram objects and builds the telegram sequence for sending
 * a file. Incoming text is split on carriage returns, and each piece is first parsed as a generic
 * telegram only to read its type. It is then parsed again by a type-specific method that picks a
 * subclass by its command, event, answer or data code, and falls back to the generic instance for
 * codes it does not list. For file transfer, a file becomes a start telegram with name, size and
 * MD5 hex, then packets of at most 512 bytes with running offsets, then an end telegram. A fixed
 * list of titled example command strings with German descriptions is also supplied.
 */
namespace KissNetData {
  using KissNetData.Answer;
  using KissNetData.Command;
  using KissNetData.Data;
  using KissNetData.RawData;
  using KissNetData.Event;

  using System;
  using System.Collections.Generic;
  using System.IO;
  using System.Linq;
  using System.Security.Cryptography;

  /// <summary>
  /// Factory für Kissnet-Telegramme
  /// </summary>
  public class KissNetFactory {
    /// <summary>
    /// Ursprüngliche Legacy-Logik, aber Fast-KISS erfordert max. 768
    /// </summary>
    public const int MaxSizeOfConcatedTelegrams = 768;

    /// <summary>
    /// Default für Daten, welcher in ein DataTelegram geschrieben wird. Ist gleich gross wie std Device.Kiss Buffer
    /// </summary>
    public const int DefaultDataAddedToDataTelegramInBytes = 512;

    /// <summary>
    /// Erzeugt eine Liste von Kissnet-Telegrammen aus dem Datenstring.
    /// </summary>
    /// <param name="data">String (normalerweise mehrere Telegramme)</param>
    /// <returns></returns>
    public static List<KissNetTelegram> CreateTelegrams(string data) {
      // Split on '\r' keeps empty pieces, so a trailing carriage return adds an empty last element
      // that goes through CreateTelegram like any other piece. ToList runs eagerly, so if any
      // piece throws, for example one of Unknown type, the exception propagates and no partial
      // list is returned.
      return data.Split('\r').Select(CreateTelegram).ToList();
    }

    /// <summary>
    /// Erzeugt ein Kissnet-Telegramm aus dem Datenstring.
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public static KissNetTelegram CreateTelegram(string data) {
      // This instance is built only to read Type; the matching branch parses the same string again
      // through a specialised factory and discards it. It is returned as-is only in the default
      // branch, for enum values not listed here.
      KissNetTelegram telegram = new KissNetTelegram(data);
      switch (telegram.Type) {
        case KissNetData.Enums.TelegramType.Command:
          return CreateCommand(data);
        case KissNetData.Enums.TelegramType.Event:
          return CreateEvent(data);
        case KissNetData.Enums.TelegramType.Answer:
          return CreateAnswer(data);
        case KissNetData.Enums.TelegramType.Data:
          return CreateData(data);
        case KissNetData.Enums.TelegramType.RawData:
          return CreateRawData(data);
        case KissNetData.Enums.TelegramType.Unknown:
          // Unknown is rejected with the raw input in the message, whereas any other unlisted type
          // value is accepted and returned as a plain KissNetTelegram by the default branch.
          throw new KissNetException("Unknown KISSnet telegram type " + data);
        default:
          return telegram;
      }
    }

    /// <summary>
    /// Erzeugt ein KissnetCommand aus dem Datenstring.
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public static KissNetCommandTelegram CreateCommand(string data) {
      // Same two-step pattern as CreateTelegram: the base command telegram exposes CommandCode,
      // and the switch replaces it with a freshly parsed subclass. A C# string switch compares
      // ordinally and case-sensitively, so a code that differs only in letter case falls through
      // to default.
      KissNetCommandTelegram telegram = new KissNetCommandTelegram(data);
      switch (telegram.CommandCode) {
        case "YHELO":
          return new KissNetCommandHello(data);
        case "YNWCF":
          return new KissNetCommandNetworkSettingsSet(data);
        case "LRSET":
          return new KissNetCommandRelaisSet(data);
        case "LDSET":
          return new KissNetCommandDimmerSet(data);
        case "LCSET":
          return new KissNetCommandColorDimmerSet(data);
        case "BDSET":
          return new KissNetCommandDirectorSet(data);
        case "ASSET":
          return new KissNetCommandShutterSet(data);
        case "LRCFG":
          return new KissNetCommandRelaisConfig(data);
        case "BDCFG":
          return new KissNetCommandDirectorConfig(data);
        case "ASCFG":
          return new KissNetCommandShutterConfig(data);
        case "YSCFG":
          return new KissNetCommandSystemConfig(data);
        case "CACFG":
          return new KissNetCommandCameraConfig(data);
        case "LDCFG":
          return new KissNetCommandDimmerConfig(data);
        case "SDCFG":
          return new KissNetCommandDetectorConfig(data);
        case "LRGRP":
          return new KissNetCommandRelaisGroup(data);
        case "ASGRP":
          return new KissNetCommandShutterGroup(data);
        case "YFIDL":
          return new KissNetCommandFileDownload(data);
        case "MESET":
          return new KissNetCommandMediaSet(data);
        case "YECHO":
          return new KissNetCommandEcho(data);
        case "DEIB":
          return new KissNetCommandDataEib(data);
        // Unlisted command codes are not rejected; callers get the base command telegram and can
        // still read its fields, but no code-specific properties.
        default:
          return telegram;
      }
    }

    /// <summary>
    /// Erzeugt ein KissnetEvent aus dem Datenstring.
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public static KissNetEventTelegram CreateEvent(string data) {
      // Several event codes (YHELO, LDCFG, BDCFG, ASCFG, YSCFG, SDCFG, DEIB) also appear in
      // CreateCommand. They map to different classes there because CreateTelegram has already
      // routed by telegram type before this switch runs.
      KissNetEventTelegram telegram = new KissNetEventTelegram(data);
      switch (telegram.EventCode) {
        case "YHELO":
          return new KissNetEventHello(data);
        case "LRCHG":
          return new KissNetEventRelaisChange(data);
        case "LDCHG":
          return new KissNetEventDimmerChange(data);
        case "LCCHG":
          return new KissNetEventColorDimmerChange(data);
        case "LDCFG":
          return new KissNetEventDimmerConfig(data);
        case "SICHG":
          return new KissNetEventSensorValueChange(data);
        case "BDCHG":
          return new KissNetEventDirectorValueChange(data);
        case "BDCFG":
          return new KissNetEventDirectorConfig(data);
        case "ASCHG":
          return new KissNetEventShutterChange(data);
        case "ASCFG":
          return new KissNetEventShutterConfig(data);
        case "SSGES":
          return new KissNetEventSwitchGesture(data);
        case "YUPDT":
          return new KissNetEventSoftwareUpdate(data);
        case "YINFO":
          return new KissNetEventSystemInfo(data);
        case "YSCFG":
          return new KissNetEventSystemConfig(data);
        case "MECHG":
          return new KissNetEventMediaChange(data);
        case "SVCHG":
          return new KissNetEventCameraChange(data);
        case "SDCHG":
          return new KissNetEventDetectorChange(data);
        case "SDCFG":
          return new KissNetEventDetectorConfig(data);
        case "DISCO":
          return new KissNetEventDiscovery(data);
        case "DEIB":
          return new KissNetEventDataEib(data);
        // As with commands, an unrecognised event code yields the generic event telegram instead
        // of an exception.
        default:
          return telegram;
      }
    }

    /// <summary>
    /// Erzeugt ein KissnetAnswer aus dem Datenstring.
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public static KissNetAnswerTelegram CreateAnswer(string data) {
      KissNetAnswerTelegram telegram = new KissNetAnswerTelegram(data);
      // Only three answer codes get dedicated classes; OK, ERR and CRC are matched exactly and
      // anything else stays a generic answer telegram.
      switch (telegram.AnswerCode) {
        case "OK":
          return new KissNetAnswerOk(data);
        case "ERR":
          return new KissNetAnswerError(data);
        case "CRC":
          return new KissNetAnswerErrorCrc(data);
        default:
          return telegram;
      }
    }

    /// <summary>
    /// Erzeugt ein KissnetData aus dem Datenstring.
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public static KissNetDataTelegram CreateData(string data) {
      KissNetDataTelegram telegram = new KissNetDataTelegram(data);
      // The three single-letter codes S, P and E match the start, packet and end telegrams that
      // CreateDataTelegramsByFile produces, so a transfer built there parses back into the same
      // three classes.
      switch (telegram.DataCode) {
        case "P":
          return new KissNetDataPacket(data);
        case "S":
          return new KissNetDataStart(data);
        case "E":
          return new KissNetDataEnd(data);
        default:
          return telegram;
      }
    }

    /// <summary>
    /// Erzeugt ein KissnetRawData aus dem Datenstring.
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public static KissNetRawDataTelegram CreateRawData(string data) {
      // Raw data has no sub-codes, so there is no second parse and the telegram is built directly.
      return new KissNetRawDataTelegram(data);
    }

    /// <summary>
    /// Builds the complete ordered telegram list for sending one file from addressFrom to
    /// addressTo: one start telegram, zero or more packets, then one end telegram, all carrying the
    /// bare file name rather than the full path. The start telegram is always marked TypeFirmware
    /// with DefaultEncoding, whatever the file holds. Callers should send the list in order, since
    /// offsets and the start-before-end framing depend on it.
    /// </summary>
    public static List<KissNetDataTelegram> CreateDataTelegramsByFile(string addressFrom, string addressTo, string filePath) {
      var result = new List<KissNetDataTelegram>();
      // A missing file gives an empty list without throwing. An existing but empty file is
      // different: it yields just the start and end telegrams with no packet in between, because
      // the first Read returns 0.
      if (!File.Exists(filePath)) {
        return result;
      }
      
      var fileName = Path.GetFileName(filePath);
      // Size and hash come from separate passes over the file before the packets are read, so the
      // size and MD5 in the start telegram describe the packets only if the file stays unchanged
      // during the whole method.
      var fileSize = new FileInfo(filePath).Length;
      var md5 = ComputeMd5Hash(filePath);

      //Start Telegram S
      result.Add(new KissNetDataStart(addressFrom, addressTo, fileName, KissNetDataStart.TypeFirmware, fileSize, KissNetDataStart.DefaultEncoding, md5));

      using (Stream source = File.OpenRead(filePath)) {
        // The chunk size is DefaultDataAddedToDataTelegramInBytes (512), so at most 512 bytes of
        // file content go into each packet telegram.
        byte[] buffer = new byte[DefaultDataAddedToDataTelegramInBytes];
        int bytesRead;
        int offset = 0;
        // Stream.Read may return fewer bytes than requested even before the end, so the loop ends
        // only on 0 and packet sizes are taken from bytesRead. Example: a 1200-byte file read in
        // full chunks gives packets of 512, 512 and 176 bytes at offsets 0, 512 and 1024.
        while ((bytesRead = source.Read(buffer, 0, buffer.Length)) > 0) {
          // Exactly right length
          byte[] tempBuffer = new byte[bytesRead];
          // The shared buffer is overwritten by the next Read and may hold stale bytes past
          // bytesRead. Copying into a new array sized to bytesRead gives each packet its own bytes
          // with no trailing leftovers.
          Array.Copy(buffer, tempBuffer, bytesRead);
          result.Add(new KissNetDataPacket(addressFrom, addressTo, fileName, offset, tempBuffer));
          // The offset is advanced only after the packet is created, so each packet carries the
          // start position of its own bytes, and the running total equals the bytes sent so far.
          offset += bytesRead;
        }
      }

      //End Telegram E
      result.Add(new KissNetDataEnd(addressFrom, addressTo, fileName));

      // Start, packets and end are in list order; the end telegram carries only the addresses and
      // file name and relies on the earlier start telegram for size and hash.
      return result;
    }

    //return MD5 Hash of file
    public static string ComputeMd5Hash(string filename) {
      // BitConverter.ToString writes each byte as two uppercase hex digits joined by dashes.
      // Removing the dashes and lowercasing gives a compact lowercase hex string, e.g. bytes 0xAB,
      // 0x01 become "AB-01" and then "ab01". An MD5 digest is 16 bytes, so the result is 32
      // characters; a missing file gives an empty string.
      return BitConverter.ToString(ComputeMd5HashAsByteArray(filename)).Replace("-", "").ToLowerInvariant();
    }

    //return MD5 Hash of file
    public static string ComputeMd5HashAsBase64(string filename) {
      // Same digest encoded as Base64: 16 bytes become 24 characters including padding. For a
      // missing file the empty array encodes to an empty string.
      return Convert.ToBase64String(ComputeMd5HashAsByteArray(filename));
    }

    /// <summary>
    /// Shared by both string variants. A missing file returns an empty array instead of throwing,
    /// so callers must check the length when they need a real digest. The file is streamed through
    /// the hash, so its size does not set memory use, and both the hasher and the stream are
    /// disposed when the using blocks end.
    /// </summary>
    public static byte[] ComputeMd5HashAsByteArray(string filename) {
      if (!File.Exists(filename)) {
        return new byte[0];
      }

      // MD5.Create returns a disposable algorithm instance; a new one per call means no hashing
      // state is shared between concurrent callers.
      using (var md5 = MD5.Create()) {
        using (var stream = File.OpenRead(filename)) {
          return md5.ComputeHash(stream);
        }
      }
    }

    /// <summary>
    /// Mutable holder pairing a display title, a sample telegram string and a German explanation of
    /// its parameters. It is nested in the factory and used only as the element type of
    /// GetKissExamples.
    /// </summary>
    public class KissExample {
      private string title;
      private string example;
      private string description;

      /// <summary>
      /// Stores the three strings as given with no validation, so null or empty values are kept
      /// unchanged and passed on through the properties.
      /// </summary>
      public KissExample(string title, string example, string description) {
        this.title = title;
        this.example = example;
        this.description = description;
      }

      public string Title {
        get {
          return title;
        }

        set {
          title = value;
        }
      }

      public string Example {
        get {
          return example;
        }

        set {
          example = value;
        }
      }

      public string Description {
        get {
          return description;
        }

        set {
          description = value;
        }
      }
    }

    /// <summary>
    /// Builds a new list on every call, so callers may sort, filter or edit the items without
    /// affecting later calls. Titles start with a category prefix such as "Relais -" or "Store -"
    /// that groups related entries, and descriptions explain each key=value field of the sample,
    /// such as the channel numbering on two-channel devices.
    /// </summary>
    public static List<KissExample> GetKissExamples() {
      var exampleLines = new List<KissExample>() {
        new KissExample("Allgemein - Touch Empfindlichkeit","C|YSCFG|CFG=Sensibility|V=2","V=Empfindlichkeit (0-4, 0=unsensibel, 2=normal, 4=sehr sensibel)"),
        new KissExample("Allgemein - Touch Helligkeit Rückmeldung","C|YSCFG|CFG=Brightness|V=50","V=Helligkeit in Prozent (min. 10)"),
        new KissExample("Allgemein - Touch Helligkeit Orientierungslicht","C|YSCFG|CFG=BrightnessOrientation|V=10","V=Helligkeit in Prozent (0 = keine Orientierungslichter)"),
        new KissExample("Allgemein - Touch Farbe Orientierungslicht","C|YSCFG|CFG=ColorOrientation|V=2","V=Farbe (0=weiss, 1=rot, 2=grün, 3=blau)"),
        new KissExample("Allgemein - Touch-Modus","C|YSCFG|CFG=TouchMode|V=0","V=Touchmodus (0=Normal, 1=Kombinationsmodus)"),
        new KissExample("Allgemein - Cello Neustarten","C|YSCFG|CFG=Reboot|V=0","V=Anzahl Sekunden bis Neustart (0=sofort neustarten)"),
        new KissExample("Allgemein - Cello identifizieren","C|YSCFG|CFG=Identify|V=0","V ist irrelevant, aber muss gesetzt werden"),
        new KissExample("Allgemein - Cello beepen","C|YSCFG|CFG=Beep|V=500,100,5","V=Dauer,Pausendauer,AnzahlWiederholungen (Dauer in ms, Pausendauer in ms, Anzahlwiederholungen min. 1. Pausendauer und Wiederholungen sind optional)"),
        new KissExample("Allgemein - Cello LEDs ansteuern","C|YSCFG|CFG=Led|V=1,2,3,4,5,6,10000","V=LedObenLinks,LedObenrechts,LedMitteLinks,LedMitteRechts,LedUntenLinks,LedUntenRechts,DauerInMs. Mögliche Farben: 0=Ausschalten, 1=Weiss, 2=Rot, 3=Grün, 4=Blau, 5=Orange, 6=Violett, 7=Türkis"),
        new KissExample("Allgemein - Zentralgesten","C|YSCFG|CFG=DisableGroupGestures|V=1","V=Zentralgesten aus-/einschalten (1=ausschalten, 0=einschalten)"),
        new KissExample("Allgemein - Debugmodus","C|YSCFG|CFG=DebugMode|V=1","V=Debugmodus ein-/ausschalten (1=einschalten, 0=ausschalten)"),
        new KissExample("Allgemein - Vorproduktion","C|YSCFG|CFG=PreProdMode|V=1","V=Vorproduktionsmodus ein-/ausschalten (1=einschalten, 0=ausschalten)"),
        new KissExample("Allgemein - Name anpassen","C|YSCFG|CFG=CloudDescription|V=Küche Rechts","V=Beschreibung des Cellos"),
        new KissExample("Allgemein - Oberflächentyp wählen","C|YSCFG|CFG=HardwareVersion2|V=1911","V=Oberflächentyp (1739=Glassoberfläche, 1803=Glassoberfläche neu, 1911=Prod 0818 mit Plastikoberfläche, 1915=Plastikoberfläche"),
        new KissExample("Allgemein - Steckdosenmodus","C|YSCFG|CFG=SteckdosenMode|V=1","V=Steckdosenmodus (0=Wie Dip-Switch, 1=ausgeschaltet, 2=eingeschaltet). Nur bei 2R1H"),
        new KissExample("Relais - Relais ein-/ausschalten","C|LRSET|CH=1|ST=1","ST=ein- bzw ausschalten (0=ausschalten, 1=einschalten, bei 2R1H ist CH=1 rechtes Licht und CH=2 linkes Licht)"),
        new KissExample("Relais - Alle Relais ausschalten","C|LRGRP|GR=ALL|ST=0","Alle Relais ausschalten, welche auf Gruppenbefehl reagieren"),
        new KissExample("Relais - Relais 1 auf Gruppenbefehl reagieren","C|YSCFG|CFG=RelaisGroupAll|V=1","V=Relais 1 auf Gruppenbefehl reagieren bzw. nicht reagieren (0=nicht reagieren, 1=reagieren)"),
        new KissExample("Relais - Relais 2 auf Gruppenbefehl reagieren","C|YSCFG|CFG=RelaisGroupAll2|V=1","V=Relais 2 auf Gruppenbefehl reagieren bzw. nicht reagieren (0=nicht reagieren, 1=reagieren) <- nur 2R1H"),
        new KissExample("Relais - Relais 1 lokal bedienbar","C|YSCFG|CFG=RelaisLocal|V=1","V=Relais 1 lokal bedienbar (1=bedienbar, 0=nicht bedienbar)"),
        new KissExample("Relais - Relais 2 lokal bedienbar","C|YSCFG|CFG=RelaisLocal2|V=1","V=Relais 1 lokal bedienbar (1=bedienbar, 0=nicht bedienbar) <- nur 2R1H"),
        new KissExample("Relais - Relais 1 Green Switch","C|YSCFG|CFG=RelaisAutoTurnOff|V=60","V=Automatisch ausschalten nach x Sekunden (0=Green Switch deaktiviert)"),
        new KissExample("Relais - Relais 2 Green Switch","C|YSCFG|CFG=RelaisAutoTurnOff2|V=60","V=Automatisch ausschalten nach x Sekunden (0=Green Switch deaktiviert) <= nur 2R1H"),
        new KissExample("Store - Store ganz nach unten fahren","C|ASSET|CH=1|CMD=DN","Bei 2S ist CH=1 rechte Store und CH=2 linke Store"),
        new KissExample("Store - Store ganz nach oben fahren","C|ASSET|CH=1|CMD=UP","Bei 2S ist CH=1 rechte Store und CH=2 linke Store"),
        new KissExample("Store - Store aufwippen","C|ASSET|CH=1|CMD=TU","Bei 2S ist CH=1 rechte Store und CH=2 linke Store"),
        new KissExample("Store - Store zuwippen","C|ASSET|CH=1|CMD=TD","Bei 2S ist CH=1 rechte Store und CH=2 linke Store"),
        new KissExample("Store - Store stoppen","C|ASSET|CH=1|CMD=ST","Bei 2S ist CH=1 rechte Store und CH=2 linke Store"),
        new KissExample("Store - Nur Höhe verändern","C|ASSET|CH=1|CMD=HL|H=0.5|L=-1","Höhe auf 50% setzen (L=-1 = Lamellenposition ignorieren). Bei 2S ist CH=1 rechte Store und CH=2 linke Store"),
        new KissExample("Store - Nur Lamellen verändern","C|ASSET|CH=1|CMD=HL|H=-1|L=0.3","Lamellen auf 30% setzen (H=-1 -> Höhe ignorieren). Bei 2S ist CH=1 rechte Store und CH=2 linke Store"),
        new KissExample("Store - Höhe und Lamellenposition verändern","C|ASSET|CH=1|CMD=HL|H=0|L=0.5","Höhe auf 0% (ganz zu) und Lamellen 50% setzen. Bei 2S ist CH=1 rechte Store und CH=2 linke Store"),
        new KissExample("Store - Alle Storen ganz nach oben fahren","C|ASGRP|GR=SHUTTERALL|CMD=UP","Alle Storen ganz nach oben fahren, welche auf Gruppenbefehl reagieren"),
        new KissExample("Store - Alle Storen ganz nach unten fahren","C|ASGRP|GR=SHUTTERALL|CMD=DN","Alle Storen ganz nach unten fahren, welche auf Gruppenbefehl reagieren"),
        new KissExample("Store - Store 1 auf Gruppenbefehl reagieren","C|YSCFG|CFG=ShutterGroupAll|V=1","V=Store 1 auf Gruppenbefehl reagieren bzw. nicht reagieren (0=nicht reagieren, 1=reagieren)"),
        new KissExample("Store - Store 2 auf Gruppenbefehl reagieren","C|YSCFG|CFG=ShutterGroupAll2|V=1","V=Store 2 auf Gruppenbefehl reagieren bzw. nicht reagieren (0=nicht reagieren, 1=reagieren) <- nur 2S"),
        new KissExample("Store - Store 1 lokal bedienbar","C|YSCFG|CFG=ShutterLocal|V=1","V=Store 1 lokal bedienbar (1=bedienbar, 0=nicht bedienbar)"),
        new KissExample("Store - Store 2 lokal bedienbar","C|YSCFG|CFG=ShutterLocal2|V=1","V=Store 1 lokal bedienbar (1=bedienbar, 0=nicht bedienbar) <- nur 2S"),
        new KissExample("Store - Laufzeit Auf","C|ASCFG|CH=1|CFG=TimeToHeightUp|V=60000","V=Zeit in ms, welche die Store benötigt, um von ganz unten nach ganz oben zu fahren. Bei 2S ist CH=1 rechte Store und CH=2 linke Store"),
        new KissExample("Store - Laufzeit Ab","C|ASCFG|CH=1|CFG=TimeToHeightDn|V=60000","V=Zeit in ms, welche die Store benötigt, um von ganz oben nach ganz unten zu fahren. Bei 2S ist CH=1 rechte Store und CH=2 linke Store"),
        new KissExample("Store - Laufzeit Lamellen Auf","C|ASCFG|CH=1|CFG=TimeToLamPosUp|V=1000","V=Zeit in ms, welche die Lamellen benötigen, um von ganz zu auf ganz offen zu fahren. Bei 2S ist CH=1 rechte Store und CH=2 linke Store"),
        new KissExample("Store - Laufzeit Lamellen Zu","C|ASCFG|CH=1|CFG=TimeToLamPosDn|V=1000","V=Zeit in ms, welche die Lamellen benötigen, um von ganz offen auf ganz zu zu fahren. Bei 2S ist CH=1 rechte Store und CH=2 linke Store"),
        new KissExample("Store - Zeit vor Wenden","C|ASCFG|CH=1|CFG=ChangeDirTimeInMs|V=500","V=Zeit in ms, welche mindestens gewartet wird, bevor die Laufrichtung des Motors geändert wird. Normalwert beträgt 1000ms. Dient zum Vermeiden von Kurzschlüssen durch Induktionsströme. Bei 2S ist CH=1 rechte Store und CH=2 linke Store"),
        new KissExample("Store - Verzögerungszeit Motor","C|ASCFG|CH=1|CFG=DelayTimeInMs|V=0","V=Zeit in ms, welche die Store braucht, bis der Motor die Store effektiv bewegt. Dies wird im Normalfall nicht benötigt. Normalwert beträgt 0ms. Bei 2S ist CH=1 rechte Store und CH=2 linke Store"),
        new KissExample("Store - Laufrichtung umdrehen","C|ASCFG|CH=1|CFG=DirChange|V=1","V=Laufrichtung umdrehen  (1=Richtung drehen). Bei 2S ist CH=1 rechte Store und CH=2 linke Store"),

        new KissExample("Director - Sollwertgeber einstellen","C|BDSET|CH=1|U=CEL|V=23.00","V=Einzustellende Temperatur (im Eco-Mode 18-23° und im Non-Eco-Mode 18-28°)"),
        new KissExample("Director - Sollwertgeber lokal bedienbar","C|YSCFG|CFG=DirectorLocal|V=1","V=Sollwertgeber  lokal bedienbar (1=bedienbar, 0=nicht bedienbar)"),
        new KissExample("Director - Eco-Modus","C|BDCFG|CH=1|CFG=NonEcoMode|V=1","V=Eco-Mode (1=ausgeschaltet, 0=eingeschaltet)"),
        new KissExample("Director - Kühlungs-Modus","C|BDCFG|CH=1|CFG=IsCooling|V=1","V=Kühlmodus (1=eingeschaltet, 0=ausgeschaltet)"),
        new KissExample("Director - PWM Zykluszeit","C|BDCFG|CH=1|CFG=TotalTimeOfPeriod|V=900000","V=PWM Zykluszeit in Millisekunden (Standard 900000 -> 15 Minuten)"),
        new KissExample("Director - Temperaturkorrektur","C|BDCFG|CH=1|CFG=TemperatureAdjustment|V=-2.0","V=Korrektur der Temperatur in °C (auch Negativ-Werte möglich um Temperatur nach unten zu korrigieren)"),

        new KissExample("Dimmer - Dimmer lokal bedienbar","C|YSCFG|CFG=DimmerLocal|V=1","V=Dimmer lokal bedienbar (1=bedienbar, 0=nicht bedienbar)"),
        new KissExample("Dimmer - Dimmer Gruppenbefehl reagieren","C|YSCFG|CFG=DimmerGroupAll|V=1","V=Dimmer auf Gruppenbefehl reagieren bzw. nicht reagieren (0=nicht reagieren, 1=reagieren)"),
        new KissExample("Dimmer - Dimmer Green Switch","C|YSCFG|CFG=DimmerAutoTurnOff|V=60","V=Automatisch ausschalten nach x Sekunden (0=Green Switch deaktiviert)"),
        new KissExample("Dimmer - Dimmerwert setzten","C|LDSET|CH=1|V=0.161","V=Dimmerwert (0-1)"),
        new KissExample("Dimmer - Farbdimmer Farbe wählen (HSV)","C|LCSET|CH=1|H=270.000|S=0.500|V=0.3500","H=Hue (0-360), S=Saturation (0-1), V=Value (0-1)"),
        new KissExample("Dimmer - Tunable White Farbtemperatur wählen","C|LCSET|CH=1|TEMP=3500|V=0.250","TEMP=Farbtemperatur in Kelvin (muss zwischen Farbtemperatur Minimum und Farbtemperatur Maximum liegen), V=Value (0-1)"),
        new KissExample("Dimmer - Minimale Helligkeit","C|LDCFG|CH=1|CFG=DimValueStart|V=0.0","V=Helligkeit in Prozent, wo die Leuchte anfängt zu leuchten (0-0.49).  Default ist 0.0 (0%)"),
        new KissExample("Dimmer - Maximale Helligkeit","C|LDCFG|CH=1|CFG=DimValueEnd|V=1.0","V=Helligkeit in Prozent, wo die Leuchte die volle Leuchtstärke hat (0.51-1). Default ist 1.0 (100%)"),
        new KissExample("Dimmer - Einschalthelligkeit","C|LDCFG|CH=1|CFG=DimOnValue|V=0.0","V=Wenn 0 dann wird der letzte \"ein\" Wert verwendet sonst wird beim Einschalten dieser Wert verwendet (lokal Bedienung)"),
        new KissExample("Dimmer - Einschalthelligkeit (Veraltet)","C|LDCFG|CH=1|CFG=DimValueMin|V=0.1","V=Veraltet ab Cello V.2.2.36 (gibt ein obsolete error), Minimale Helligkeit in Prozent beim Einschalten (0-1). Default 0.1 (10%)"),
        new KissExample("Dimmer - Farbtemperatur Minimum","C|LDCFG|CH=1|CFG=DimColorTempMin|V=2200","V=Unterer Grenzwert für Farbtemperatur in Kelvin (nur für WW/CW)"),
        new KissExample("Dimmer - Farbtemperatur Maximum","C|LDCFG|CH=1|CFG=DimColorTempMax|V=6500","V=Oberer Grenzwert für Farbtemperatur in Kelvin (nur für WW/CW)"),
        new KissExample("Dimmer - Geschwindigkeit","C|LDCFG|CH=1|CFG=DimSpeed|V=0","V=Geschwindigkeit beim Wheelen (0-1, 0=schnell, 1=langsam)"),

        new KissExample("Media Befehl ausführen","C|MESET|CH=1|CMD=PLAY|P1=bli|P2=bla|P3=blu","")
      };
      // The last entry has an empty description; consumers should not assume every example has
      // explanatory text.
      return exampleLines;
    }

    public static void Test() {
      var crc = KissNetTelegram.CalculateCrc16("123456789");
    }
  }
}
