namespace ObroVik.AddIns.Templates {

    /// <summary>
    /// The work a progress form runs; it reports through args and sets args.Cancel to stop.
    /// </summary>
    public delegate void ProgressMethod(ProgressValueArgs args);
}
