/// <summary>
/// Used to choose which side the dialog box is aligned to in the HUD.
/// </summary>
public enum AlignDialog {
    /// <summary>
    /// Left is value 0, so it is the default for an unset field.
    /// </summary>
    Left,
    Right
}
