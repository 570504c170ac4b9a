/*
 * Reads and writes an array of levels as XML, either to a file or from a string. Loading goes
 * through an XmlReader that refuses DTDs and has no resolver for outside resources.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

[XmlRoot("LevelContainer")]
public class LevelContainer {
    [XmlArray("Levels")]
    [XmlArrayItem("Level")]
    public Level[] Levels;

    /// <summary>
    /// FileMode.Create replaces any existing file at path. A path that cannot be opened throws from
    /// FileStream.
    /// </summary>
    public void Save(string path) {
        XmlSerializer serializer = new XmlSerializer(typeof(LevelContainer));
        using (FileStream stream = new FileStream(path, FileMode.Create))
        {
            serializer.Serialize(stream, this);
        }
    }

    public static LevelContainer Load(string path)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(LevelContainer));
        using (FileStream stream = new FileStream(path, FileMode.Open))
        {
            // With DTDs prohibited, a document holding a DOCTYPE throws instead of being parsed.
            XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
            return serializer.Deserialize(XmlReader.Create(stream, settings)) as LevelContainer;
        }
    }

    /// <summary>
    /// Uses the same reader settings as Load, but reads from text in memory.
    /// </summary>
    public static LevelContainer LoadFromText(string text)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(LevelContainer));
        XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
        return serializer.Deserialize(XmlReader.Create(new StringReader(text), settings)) as LevelContainer;
    }
}
