namespace Talrelor.ACQUITY.Remote
{
    /// <summary>
    /// A named property value that a remote object sets on its module.
    /// </summary>
    public class Property
    {
        public string name;
        public object value;
        /// <summary>
        /// Decimals of a floating-point value.
        /// </summary>
        public int precision = 0;

        public Property(string name, object value)
        {
            this.name = name;
            this.value = value;
        }
    }
}
