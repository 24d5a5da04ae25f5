namespace ObroVik.AddIns.Templates {

    /// <summary>
    /// The product's update checker, handed to the about and trial forms when there is one.
    /// </summary>
    public interface INetworkUpdate {
    }
}
