using System;
using System.Collections.Generic;

namespace Utils
{
	public static class MathUtils
	{
		private static Random random = new Random();
		
		/// <summary>
		/// x times 2 to the power of exponent.
		/// </summary>
		public static float Ldexp(float x, int exponent)
		{
			return x * (float)Math.Pow(2, exponent);
		}
		
		public static int Sgn(float value)
		{
			return value > 0 ? 1 : (value < 0 ? -1 : 0);
		}
		
		/// <summary>
		/// A random index, each as likely as its weight's share of totalWeight.
		/// </summary>
		public static int PickWeightedIndex(List<float> weights, float totalWeight)
		{
			float roll = (float)random.NextDouble() * totalWeight;
			
			for (int i = 0; i < weights.Count - 1; i++)
			{
				roll -= weights[i];
				if (roll < 0)
				{
					return i;
				}
			}
			
			return weights.Count - 1;
		}
	}
}
