/*
 * Compares Dir8 values by equality and hashes each one as its underlying integer.
 */
using System.Collections.Generic;

public class Dir8Comparer : IEqualityComparer<Dir8> {
	public bool Equals (Dir8 x, Dir8 y) {
	    return x == y;
	}
	
	public int GetHashCode (Dir8 obj){
	    return (int)obj;
	}
}
