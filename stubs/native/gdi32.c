/*
 * Stand-in for gdi32.dll's BitBlt, the Windows call that MainForm.CaptureControl makes to copy a
 * window into a bitmap. Under mono the app config maps gdi32.dll to this library.
 *
 * Mono's Graphics.GetHdc() returns libgdiplus's GpGraphics pointer, not a Windows device context.
 * libgdiplus (6.1 here) does not install its headers, so the two leading fields of its GpGraphics
 * (graphics-private.h: GraphicsBackEnd backend; cairo_t *ct;) are declared below. With SRCCOPY
 * the source context's cairo target surface is painted onto the destination context.
 */
#include <cairo.h>

#define SRCCOPY 0x00CC0020
#define GRAPHICS_BACKEND_CAIRO 0

typedef struct {
	int backend;
	cairo_t *ct;
} GpGraphicsHead;

/*
 * Copies the w x h rectangle at (xSrc, ySrc) of hdcSrc to (x, y) of hdcDest. Returns nonzero on
 * success.
 */
int BitBlt(void *hdcDest, int x, int y, int w, int h, void *hdcSrc, int xSrc, int ySrc, int rop)
{
	GpGraphicsHead *dest = hdcDest, *src = hdcSrc;
	if (rop != SRCCOPY || dest->backend != GRAPHICS_BACKEND_CAIRO
	    || src->backend != GRAPHICS_BACKEND_CAIRO)
		return 0;

	cairo_surface_t *surface = cairo_get_target(src->ct);
	cairo_surface_flush(surface);

	cairo_t *ct = dest->ct;
	cairo_save(ct);
	cairo_rectangle(ct, x, y, w, h);
	cairo_clip(ct);
	cairo_set_source_surface(ct, surface, x - xSrc, y - ySrc);
	cairo_set_operator(ct, CAIRO_OPERATOR_SOURCE);
	cairo_paint(ct);
	cairo_restore(ct);
	cairo_surface_flush(cairo_get_target(ct));
	return cairo_status(ct) == CAIRO_STATUS_SUCCESS;
}
