namespace PlayerManagment
{
    public static class BillardBallTypeExtensions
    {
        /// <summary>
        /// The other group: Half for Full and Full for Half; any other type is returned as it is.
        /// </summary>
        public static BillardBallType GetOppositeBallType(this BillardBallType ballType)
        {
            if (ballType == BillardBallType.Half)
                return BillardBallType.Full;
            if (ballType == BillardBallType.Full)
                return BillardBallType.Half;
            return ballType;
        }
    }
}
