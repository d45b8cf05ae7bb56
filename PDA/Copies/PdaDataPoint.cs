/*
 * Holds one sample as a time and a data value, both float. Two points are equal when both fields
 * match exactly, and Equals and GetHashCode follow that same rule. Clone uses the copy
 * constructor, so the copy is a separate object that does not change when the original does.
 */
using System;

namespace PdaDataTypes {
	public class PdaDataPoint : ICloneable {
		private float mTime = 0.0f;

		private float mData = 0.0f;

		public PdaDataPoint() {
		}

		public PdaDataPoint(float time, float data) {
			mTime = time;
			mData = data;
		}

		public PdaDataPoint(PdaDataPoint dataPoint) {
			mTime = dataPoint.mTime;
			mData = dataPoint.mData;
		}

		public float Time {
			get {
				return mTime;
			}
			set {
				mTime = value;
			}
		}

		public float Data {
			get {
				return mData;
			}
			set {
				mData = value;
			}
		}

		/// <summary>
		/// Compares both fields with exact float equality, so a NaN field never matches; a null
		/// operand equals only null.
		/// </summary>
		public static bool operator== (PdaDataPoint point1, PdaDataPoint point2) {
            if ((object)point1 == null || (object)point2 == null)
                return (object)point1 == (object)point2;
            if (point1.mTime == point2.mTime 
                && point1.mData == point2.mData) return true;
            else return false;
		}

		public static bool operator!= (PdaDataPoint point1, PdaDataPoint point2) {
			return (!(point1 == point2));
		}

		/// <summary>
		/// A null argument fails the is test, so Equals(null) returns false.
		/// </summary>
		public override bool Equals(Object o) {
			if (!(o is PdaDataPoint)) {
				return false;
			} else {
				return ( this == (PdaDataPoint) o );
			}
		}

		/// <summary>
		/// Each zero is mapped to positive zero before hashing, because -0f == 0f is true but the
		/// two can hash differently; this keeps equal points on equal hash codes.
		/// </summary>
		public override int GetHashCode() {
			return (mTime == 0 ? 0f : mTime).GetHashCode() ^ (mData == 0 ? 0f : mData).GetHashCode();
		}

		public object Clone() {
			return (object) new PdaDataPoint(this);
		}

	}
}
