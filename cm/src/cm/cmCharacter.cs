/*
 * Holds one character result: a frame plus background color, color, code and confidence.
 */
using System.Runtime.CompilerServices;
using Microsoft.VisualC;
using gx;

namespace cm{
	[MiscellaneousBits(1)]
    unsafe public struct cmCharacter{
	        public gxPG4 frame;
	        public int  bkcolor;
	        public int  color;
	        public int  code;
	        public int  confidence;
	};
}
