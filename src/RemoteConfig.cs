/// <summary>
/// Game-specific remote config that adds nothing to the members it inherits from RemoteConfigTech.
/// </summary>
[System.Serializable] public class RemoteConfig : RemoteConfigTech
{
}
