using System;

namespace PdaDataTypes
{
	/// <summary>
	/// Stores data values for a single PDA data point
	/// </summary>
	public class PdaDataPoint : ICloneable
	{
		/// <summary>
		/// Both fields start at zero, so the empty constructor yields a point at time 0 with data
		/// 0.
		/// </summary>
		private float mTime = 0;
		private float mData = 0;

		/// <summary>
		/// Empty constructor
		/// </summary>
		public PdaDataPoint(){}

		/// <summary>
		/// Non-empty constructor
		/// </summary>
		/// <param name="time">Time of new PdaDataPoint object</param>
		/// <param name="data">Data of new PdaDataPoint object</param>
		public PdaDataPoint(float time, float data)
		{
			mTime = time;
			mData = data;
		}

		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="dataPoint">Data point to construct new PdaDataPoint object from</param>
		public PdaDataPoint(PdaDataPoint dataPoint)
		{
			// Fields are copied directly, so dataPoint must not be null.
			mTime = dataPoint.mTime;
			mData = dataPoint.mData;
		}

		/// <summary>
		/// Gets or sets the time of the data point
		/// </summary>
		public float Time
		{
			get { return mTime; }
			set { mTime = value; }
		}

		/// <summary>
		/// Gets or sets the data of the data point
		/// </summary>
		public float Data
		{
			get { return mData; }
			set { mData = value; }
		}


		/// <summary>
	    /// Test two PdaDataPoints for equality
		/// </summary>
		/// <param name="point1">First test point</param>
		/// <param name="point2">Second test point</param>
		/// <returns>Whether or not the two points are equal</returns>
		public static bool operator == (PdaDataPoint point1, PdaDataPoint point2)
		{
			// Exact float comparison: 0 and -0 match, while a NaN field never matches, even
			// against the same point.
			if((object)point1 == null || (object)point2 == null)
				return (object)point1 == (object)point2;

			if((point1.mTime == point2.mTime) && (point1.mData == point2.mData))
				return true;

			else return false;
		}

		/// <summary>
		/// Test two PdaDataPoints for inequality
		/// </summary>
		/// <param name="point1">First test PdaDataPoint</param>
		/// <param name="point2">Second test PdaDataPoint</param>
		/// <returns>Whether or not the two PdaDataPoints are not equal</returns>
		public static bool operator != (PdaDataPoint point1, PdaDataPoint point2)
		{
			return !(point1 == point2);
		}

		/// <summary>
		/// Test if an object is equal to this PdaDataPoint
		/// </summary>
		/// <param name="o">Object to compare with this PdaDataPoint</param>
		/// <returns>Whether or not the object is equal to this PdaDataPoint</returns>
		public override bool Equals(object o)
		{
			// The is test also rejects null, so Equals(null) returns false without reaching the
			// operator.
			if(!(o is PdaDataPoint)) 
			{
				return false;
			} 
			else 
			{
				return this == (PdaDataPoint)o;
			}
		}

		/// <summary>
		/// Get hash code for the object
		/// </summary>
		/// <returns>Hash code for this object</returns>
		public override int GetHashCode()
		{
			return (mTime == 0 ? 0f : mTime).GetHashCode() ^ (mData == 0 ? 0f : mData).GetHashCode();
		}

		/// <summary>
		/// Clone a new copy of a PdaDataPoint
		/// </summary>
		/// <returns>New PdaDataPoint with the same time and data values as this one</returns>
		public object Clone()
		{
			// Returned as object to satisfy ICloneable, so callers must cast back to PdaDataPoint.
			return (new PdaDataPoint(this));
		}
	}
}
