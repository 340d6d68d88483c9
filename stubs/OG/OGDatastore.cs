// Stand-in for the OG framework's OGDatastore: keeps the GameDb in the file GameDb.xml, in the
// folder named by the environment variable CANNONHERO_DATA (default: the working folder).
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

public class OGDatastore : Singleton<OGDatastore> {
    public GameDb GameDb;

    void Awake() {
        string path = FilePath();
        if (File.Exists(path)) {
            using (FileStream stream = File.OpenRead(path)) {
                GameDb = (GameDb)new XmlSerializer(typeof(GameDb)).Deserialize(stream);
            }
        } else {
            GameDb = new GameDb();
        }
    }

    public void SaveGameDbToDisk() {
        string path = FilePath();
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        using (FileStream stream = File.Create(path)) {
            new XmlSerializer(typeof(GameDb)).Serialize(stream, GameDb);
        }
    }

    static string FilePath() {
        string folder = System.Environment.GetEnvironmentVariable("CANNONHERO_DATA");
        if (string.IsNullOrEmpty(folder)) folder = Directory.GetCurrentDirectory();
        return Path.Combine(Path.GetFullPath(folder), "GameDb.xml");
    }
}
