namespace GalvaLin
{
    /// <summary>
    /// How a colour field's hex text is read: RGB or CMYK.
    /// </summary>
    public enum m2sColorModel
    {
        m2sColorRGB,
        m2sColorCMYK
    }
}
