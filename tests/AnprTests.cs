/*
 * Xunit tests that build plates as rows of character codes in an 8-bit image and check what the
 * reader returns as it walks its results, once it has none left, before any search and after
 * disposal.
 */
using cm;
using gx;
using Xunit;

public class AnprTests {
    // One row of pixels per plate text; a row of zeros holds no plate.
    static byte[] Rows(int width, params string[] rows) {
        byte[] pixels = new byte[width * rows.Length];
        for (int y = 0; y < rows.Length; y++)
            for (int x = 0; x < rows[y].Length; x++) pixels[y * width + x] = (byte)rows[y][x];
        return pixels;
    }

    [Fact]
    public unsafe void ReadsPlatesInOrderThenNoMore() {
        using (cmAnpr anpr = new cmAnpr()) {
            // Width 8 with rows ABC123, empty and XY-9: the empty middle row is all zeros, so two
            // plates are expected, in row order.
            fixed (byte* p = Rows(8, "ABC123", "", "XY-9")) {
                _gxIMAGE image = new _gxIMAGE { pixels = p, width = 8, height = 3, rowsize = 8 };
                Assert.True(anpr.FindFirst(&image));
                Assert.Equal("ABC123", anpr.GetText());
                Assert.Equal(6, anpr.GetNCharacters());
                Assert.Equal(100, anpr.GetConfidence());
                Assert.Equal(1, anpr.GetType());
                Assert.Equal(0, anpr.GetColor());
                Assert.Equal(0xFFFFFF, anpr.GetBkColor());
                Assert.True(anpr.FindNext());
                Assert.Equal("XY-9", anpr.GetText());
                Assert.Equal(4, anpr.GetNTips());
                Assert.Equal(75, anpr.GetConfidence());
                // Past the last plate FindNext fails, and the getters checked here return null or
                // -1.
                Assert.False(anpr.FindNext());
                Assert.Null(anpr.GetText());
                Assert.Equal(-1, anpr.GetNCharacters());
                Assert.Equal(-1, anpr.GetType());
                Assert.Equal(-1, anpr.GetColor());
                Assert.Equal(-1, anpr.GetBkColor());
            }
        }
    }

    [Fact]
    public unsafe void NoResultBeforeFindFirstOrAfterDispose() {
        // A reader that never ran FindFirst has no result, so FindNext fails and the getters give
        // -1 or null.
        cmAnpr anpr = new cmAnpr();
        Assert.False(anpr.FindNext());
        Assert.Equal(-1, anpr.GetNTips());
        Assert.Null(anpr.GetText());
        fixed (byte* p = Rows(4, "AB")) {
            _gxIMAGE image = new _gxIMAGE { pixels = p, width = 4, height = 1, rowsize = 4 };
            Assert.True(anpr.FindFirst(&image));
            // Disposing twice must not throw, and afterwards even a valid image makes FindFirst
            // fail.
            anpr.Dispose();
            anpr.Dispose();
            Assert.Equal(-1, anpr.GetConfidence());
            Assert.False(anpr.FindFirst(&image));
        }
    }
}
