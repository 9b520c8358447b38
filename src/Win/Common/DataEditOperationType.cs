namespace ZENLEREX.Win.Common
{
    /// <summary>
    /// The states a bill form opens in.
    /// </summary>
    public class DataEditOperationType
    {
        public const int Builder = 0;
        public const int Modify = 2;
    }
}
