namespace Talrelor.ACQUITY
{
    /// <summary>
    /// The brand of the system shown ("Acquity" or "nanoAcquity"), which the styles follow.
    /// </summary>
    public static class Brand
    {
        /// <summary>
        /// The brand set last; "Acquity" until one is set.
        /// </summary>
        public static string Name { get; private set; } = "Acquity";

        /// <summary>
        /// Sets the brand.
        /// </summary>
        public static void Set(string name)
        {
            Name = name;
        }
    }
}
