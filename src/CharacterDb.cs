/// <summary>
/// Saved state of one hero; id is its index in OGKey.heroName.
/// </summary>
[System.Serializable] public class CharacterDb {
    public int id;
    public bool isLocked;

    /// <summary>
    /// For XmlSerializer.
    /// </summary>
    public CharacterDb() {}

    /// <summary>
    /// The third value is not kept; nothing reads it.
    /// </summary>
    public CharacterDb(int id, bool isLocked, bool isNew) {
        this.id = id;
        this.isLocked = isLocked;
    }
}
