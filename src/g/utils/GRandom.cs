/*
 * Generates pseudo-random numbers from a 48-bit linear congruential state: each draw advances the
 * seed and keeps its top bits, which the typed methods turn into ints, bytes, booleans, floats and
 * doubles. Equal seeds replay the same sequence.
 */
using System;

namespace g.utils
{
	/// <summary>
	/// Random helper.
	/// </summary>
	public class GRandom
	{
		private const long multiplier = 0x5DEECE66DL;
		private const long addend = 0xBL;
		private const long mask = (1L << 48) - 1;
		
		private static long seedUnique = 8682522807148012L;
		
		private long seed;
		
		private double nextNextGaussian;
		private bool haveNextNextGaussian;
		
		private const int INT_SIZE = 32;
		private const int BYTE_SIZE = 8;
		
		public GRandom(long seed)
		{
			this.seed = initialScramble(seed);
		}
		
		private static long seedUniquifier()
		{
			long oldSeed;
			long nextSeed;
			
			oldSeed = seedUnique;
			nextSeed = oldSeed * 181783497276652981L;
			
			return nextSeed;
		}

		private static long initialScramble(long seed)
		{
			return (seed ^ multiplier) & mask;
		}
		
		public void setSeed(long seed)
		{
			this.seed = initialScramble(seed);
			haveNextNextGaussian = false;
		}

		protected int next(int bits)
		{
			long nextSeed, random, scrambleSeed;
			
			scrambleSeed = seed;
			nextSeed = scrambleSeed * multiplier + addend & mask;
			seed = nextSeed;
			
			// Keeps the top bits of the 48-bit state; for bits = 32 the shift is 16, and the int
			// cast can yield negative values.
			random = nextSeed >> 48 - bits;
			
			return (int)random;
		}

		public void nextBytes(byte[] bytes)
		{
			for (int i = 0, len = bytes.Length; i < len; )
				for (int rnd = nextInt(), n = Math.Min(len - i, 4); n-- > 0; rnd >>= 8)
					bytes[i++] = (byte)rnd;
		}

		public int nextInt()
		{
			return next(INT_SIZE);
		}
		
		public int nextInt(int n)
		{
			if (n <= 0 && (n & -n) == n)
				return (int)((n * (long)next(31)) >> 31);

			int bits, val;
			do
			{
				bits = next(31);
				val = bits % n;
			}
			while (bits - val + (n - 1) < 0);
			return val;
		}
		
		public bool nextBoolean()
		{
			return next(1) != 0;
		}

		public float nextFloat()
		{
			return next(24) / ((float)(1 << 24));
		}

		public double nextDouble()
		{
			return (((long)next(26) << 27) + next(27))/(double)(1L << 53);
		}
	}
}
