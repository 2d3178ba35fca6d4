/*
 * Pins enum values and the marshaled field offsets of cmCharacter to fixed numbers, so a change to
 * the codes or to the struct layout shows up as a test failure.
 */
using System.Runtime.InteropServices;
using cm;
using gx;
using Xunit;

public class CodeTableTests {
    [Fact]
    public void CodesAndLayoutMatchTheEngine() {
        Assert.Equal(0x20003000, (int)CMANPR_ERROR_CODES.CME_DATAFILE_NOT_FOUND);
        Assert.Equal(0x20003008, (int)CMANPR_ERROR_CODES.CME_BUFFERFULL);
        Assert.Equal(285802496, (int)GX_IMAGEPROPERTIES.GX_IMGPROP_JPEG2K_IMGAREATLX);
        Assert.Equal(285540352, (int)GX_IMAGEPROPERTIES.GX_IMGPROP_BMP_FORCE24BPP);
        Assert.Equal(32, (int)Marshal.OffsetOf(typeof(cmCharacter), "bkcolor"));
        Assert.Equal(44, (int)Marshal.OffsetOf(typeof(cmCharacter), "confidence"));
    }
}
