using System;


namespace RENVOTEC.Crawler.API.Utils
{
    /// <summary>
    /// Value conversion helpers
    /// </summary>
    public sealed class Conv
    {
        /// <summary>
        /// Converts the supplied <c>string</c> data to a <c>double</c> value.
        /// </summary>
        /// <param name="val">The value.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns></returns>
        public static double StringToDouble(string val, double defaultValue = 0)
        {
	        // Invariant culture, so "1.5" parses under any UI culture and "1,5" returns
	        // defaultValue. Float accepts an exponent ("1e3" gives 1000) but no thousands
	        // separators.
	        double outs;
			if (double.TryParse(val, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out outs))
            {
                return outs;
            }
            return defaultValue;
        }

		/// <summary>
		/// Strings to int.
		/// </summary>
		/// <param name="val">The value.</param>
		/// <param name="defaultValue">The default value.</param>
		/// <returns></returns>
		public static int StringToInt(string val, int defaultValue)
		{
			double outs = defaultValue;
			// NumberStyles.Integer rejects any decimal point or exponent, so "1.5" returns
			// defaultValue rather than 1.
			if (double.TryParse(val, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out outs))
			{
				return (int)outs;
			}
			return defaultValue;
		}


		/// <summary>
		/// Converts the supplied value to byte array.
		/// </summary>
		/// <param name="v"></param>
		/// <returns></returns>
		public static byte[] SingleData(float v)
		{
			return BitConverter.GetBytes(v);
		}

		/// <summary>
		/// Converts the byte array to <c>single</c> value.
		/// </summary>
		/// <param name="vData">The v data.</param>
		/// <returns></returns>
		public static float SingleFromData(byte[] vData)
		{
			// Reads only the first four bytes, in the machine's byte order, matching SingleData.
			// Fewer than four bytes throws.
			return BitConverter.ToSingle(vData, 0);
		}
    }
}
