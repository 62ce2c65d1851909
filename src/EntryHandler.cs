/// <summary>
/// Callback signature that receives one ManifestValue and returns nothing.
/// </summary>
public delegate void EntryHandler(ManifestValue value);
