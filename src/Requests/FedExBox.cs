namespace DortaTia.Requests
{
    /// <summary>
    /// The courier's own boxes, used when UsingFedexPackaging is set.
    /// </summary>
    public enum FedExBox
    {
        SmallBox,
        MediumBox,
        LargeBox
    }
}
