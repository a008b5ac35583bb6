/*
 * Enums describing JSON value kinds and the integer and floating-point widths a number may take.
 */
using System;
using UnityEngine;

namespace YMMJSONUtils {
	public enum JObjectKind {
		Object, Array, String, Number, Boolean, Null
	};

	public enum IntegerSize {
		UInt64, Int64, UInt32, Int32, UInt16, Int16, UInt8, Int8
	};

	public enum FloatSize {
		Double, Single
	};
}
