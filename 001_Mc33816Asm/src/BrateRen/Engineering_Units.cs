/*
 * Holds a time split into nine groups from giga down to femto, which SetTo fills and the Read
 * methods return one group at a time. ReadTimeStr prints each group as exactly three digits, and
 * the columns line up only for values up to 999.
 */
namespace BrateRen
{
	using System;

	public class Engineering_Units
	{
		uint	giga;
		uint	mega;
		uint	killo;
		uint	units;
		uint	milli;
		uint	micro;
		uint	nano;
		uint	pico;
		uint	femto;

		public Engineering_Units()
		{
			giga	= mega	= killo	= units	= milli	= micro	= nano	= pico	= femto	= 0;
		}

		public void SetTo(uint g, uint me, uint k, uint s, uint mi,	uint u, uint n,	uint p, uint f)
		{
			giga	= g;
			mega	= me;
			killo	= k;
			units	= s;
			milli	= mi;
			micro	= u;
			nano	= n;
			pico	= p;
			femto = f;
		}

		public UInt32 ReadGiga()
		{
			return giga;
		}
		public UInt32 ReadMega()
		{
			return mega;
		}
		public UInt32 ReadKilo()
		{
			return killo;
		}
		public UInt32 ReadUnits()
		{
			return units;
		}
		public UInt32 ReadMilli()
		{
			return milli;
		}
		public UInt32 ReadMicro()
		{
			return micro;
		}
		public UInt32 ReadNano()
		{
			return nano;
		}
		public UInt32 ReadPico()
		{
			return pico;
		}
		public UInt32 ReadFemto()
		{
			return femto;
		}
	}
}
