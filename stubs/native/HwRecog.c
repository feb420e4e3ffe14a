/*
 * Stand-in for HwRecog.dll, the native face recognition engine that FaceID.FaceVerify wraps.
 * It works on the 8-bit grey image FaceVerify pins (row-major, width * height bytes):
 *  - detection takes the region of strong edges as the face box and the darkest spot of each
 *    half of its upper band as the eyes;
 *  - a feature is a 16 x 16 grid of grey means sampled in the frame the eyes set (midpoint,
 *    direction and distance), normalised to zero mean and unit spread and kept as signed bytes;
 *  - a cell (FaceTemplateCell) holds FaceNumber features one after another in its buffer;
 *  - the score of two features is their correlation on 0..10000; a face is recognised as the
 *    owner (cell Index) of the nearest feature when that score reaches MATCH_SCORE.
 * Built by stubs/Stubs.csproj into libHwRecog.so, which Mono loads for [DllImport("HwRecog.dll")].
 */
#include <math.h>
#include <stdlib.h>
#include <string.h>

/* HWFR_ErrorCode values; FaceID/HWFR_ErrorCode.cs holds the same numbers. */
enum { HW_OK = 0, HW_FAIL = 1, HW_INVALIDARG = 2, HW_NOTPERMIT = 3, HW_INVALID = 4 };

/* The layouts of FaceLayout, EyesLayout and FaceTemplateCell in FaceID/. */
typedef struct { int Left, Top, Right, Bottom, Score; } FaceLayout;
typedef struct { int LeftX, LeftY, RightX, RightY, LeftScore, RightScore; } EyesLayout;
typedef struct { int Index; int FaceNumber; int BufferSize; signed char *Buffer; } FaceTemplateCell;

#define GRID 16
#define FEATURE_BYTES (GRID * GRID)
#define SCORE_MAX 10000
#define MAX_FEATURES 100
#define MATCH_SCORE 9000       /* least correlation that recognises or confirms a face */
#define MIN_FACE 24            /* least face box side, in pixels */
#define MIN_GRADIENT 24        /* weaker edges are not structure */
#define MIN_FACE_SCORE 800     /* face box contrast (grey spread * 100) for any detection */
#define STRICT_FACE_SCORE 2000 /* ... and for a strict (enrollment) detection */
#define MIN_EYE_SCORE 400      /* eye darkness against its band (grey levels * 40) */
#define STRICT_EYE_SCORE 1200
#define MIN_EYE_DISTANCE 8

static volatile int g_users;
static int g_maxFeatures = 18;
static int g_enrollThreshold = 2000;

/* Sum table of the image: sums[(y) * (w + 1) + x] holds the pixels above and left of (x, y). */
static long long *sum_table(const unsigned char *img, int w, int h)
{
    long long *s = calloc((size_t)(w + 1) * (h + 1), sizeof(long long));
    if (!s)
        return NULL;
    for (int y = 0; y < h; y++) {
        long long row = 0;
        for (int x = 0; x < w; x++) {
            row += img[(size_t)y * w + x];
            s[(size_t)(y + 1) * (w + 1) + x + 1] = s[(size_t)y * (w + 1) + x + 1] + row;
        }
    }
    return s;
}

/* Mean grey of the square of half side r around (cx, cy), clipped to the image. */
static double box_mean(const long long *s, int w, int h, int cx, int cy, int r)
{
    int x0 = cx - r, y0 = cy - r, x1 = cx + r + 1, y1 = cy + r + 1;
    if (x0 < 0) x0 = 0;
    if (y0 < 0) y0 = 0;
    if (x1 > w) x1 = w;
    if (y1 > h) y1 = h;
    if (x1 <= x0 || y1 <= y0)
        return 0;
    long long t = s[(size_t)y1 * (w + 1) + x1] - s[(size_t)y0 * (w + 1) + x1]
                - s[(size_t)y1 * (w + 1) + x0] + s[(size_t)y0 * (w + 1) + x0];
    return (double)t / ((double)(x1 - x0) * (y1 - y0));
}

/* First index where the running total of e reaches part of the whole. */
static int percentile(const double *e, int n, double total, double part)
{
    double run = 0;
    for (int i = 0; i < n; i++) {
        run += e[i];
        if (run >= total * part)
            return i;
    }
    return n - 1;
}

static int clampi(int v, int lo, int hi) { return v < lo ? lo : (v > hi ? hi : v); }

/*
 * The darkest spot (after smoothing) in the given rectangle, placed at the centre of the dark
 * blob around it; returns its darkness against mean.
 */
static int darkest(const long long *s, int w, int h, int x0, int y0, int x1, int y1, int r,
                   double mean, int *ex, int *ey)
{
    double best = 1e9;
    int bx = (x0 + x1) / 2, by = (y0 + y1) / 2;
    for (int y = y0; y <= y1; y++)
        for (int x = x0; x <= x1; x++) {
            double m = box_mean(s, w, h, x, y, r);
            if (m < best) {
                best = m;
                bx = x;
                by = y;
            }
        }
    /* Centre: darkness-weighted mean of the spots near the darkest that are nearly as dark. */
    double limit = best + (mean - best) / 3, sw = 0, sx = 0, sy = 0;
    for (int y = by - 4 * r; y <= by + 4 * r; y++)
        for (int x = bx - 4 * r; x <= bx + 4 * r; x++) {
            if (x < x0 || x > x1 || y < y0 || y > y1)
                continue;
            double m = box_mean(s, w, h, x, y, r);
            if (m < limit) {
                sw += limit - m;
                sx += (limit - m) * x;
                sy += (limit - m) * y;
            }
        }
    *ex = sw > 0 ? (int)floor(sx / sw + 0.5) : bx;
    *ey = sw > 0 ? (int)floor(sy / sw + 0.5) : by;
    return clampi((int)((mean - best) * 40), 0, SCORE_MAX);
}

static int detect(const unsigned char *img, int w, int h, int strict, FaceLayout *face, EyesLayout *eyes)
{
    if (!img || !face || !eyes || w < MIN_FACE || h < MIN_FACE)
        return HW_INVALIDARG;

    /* Edge strength |dx| + |dy|; the face box spans the middle 94% of the strong edges. */
    int gmax = 0;
    for (int y = 1; y < h - 1; y++)
        for (int x = 1; x < w - 1; x++) {
            const unsigned char *p = img + (size_t)y * w + x;
            int g = abs(p[1] - p[-1]) + abs(p[w] - p[-w]);
            if (g > gmax)
                gmax = g;
        }
    int t = gmax / 4 > MIN_GRADIENT ? gmax / 4 : MIN_GRADIENT;
    if (gmax < t)
        return HW_INVALID;

    double *colE = calloc(w, sizeof(double)), *rowE = calloc(h, sizeof(double)), total = 0;
    if (!colE || !rowE) {
        free(colE);
        free(rowE);
        return HW_FAIL;
    }
    for (int y = 1; y < h - 1; y++)
        for (int x = 1; x < w - 1; x++) {
            const unsigned char *p = img + (size_t)y * w + x;
            int g = abs(p[1] - p[-1]) + abs(p[w] - p[-w]);
            if (g >= t) {
                colE[x] += g;
                rowE[y] += g;
                total += g;
            }
        }
    int x0 = percentile(colE, w, total, 0.03), x1 = percentile(colE, w, total, 0.97);
    int y0 = percentile(rowE, h, total, 0.03), y1 = percentile(rowE, h, total, 0.97);
    free(colE);
    free(rowE);
    if (x1 - x0 < MIN_FACE || y1 - y0 < MIN_FACE)
        return HW_INVALID;

    /* Face score: the grey spread inside the box. */
    double sum = 0, sq = 0, n = (double)(x1 - x0 + 1) * (y1 - y0 + 1);
    for (int y = y0; y <= y1; y++)
        for (int x = x0; x <= x1; x++) {
            double v = img[(size_t)y * w + x];
            sum += v;
            sq += v * v;
        }
    double mean = sum / n, var = sq / n - mean * mean;
    int faceScore = clampi((int)(sqrt(var > 0 ? var : 0) * 100), 0, SCORE_MAX);
    if (faceScore < MIN_FACE_SCORE)
        return HW_INVALID;

    face->Left = x0;
    face->Top = y0;
    face->Right = x1;
    face->Bottom = y1;
    face->Score = faceScore;

    /* Eyes: the darkest spot in each half of the band 20%..50% down the face box. */
    long long *s = sum_table(img, w, h);
    if (!s)
        return HW_FAIL;
    int fw = x1 - x0, fh = y1 - y0, cx = (x0 + x1) / 2;
    int by0 = y0 + fh / 5, by1 = y0 + fh / 2;
    int r = fw / 24 > 1 ? fw / 24 : 1;
    double bandMean = 0;
    for (int y = by0; y <= by1; y++)
        bandMean += box_mean(s, w, h, cx, y, fw / 2) / (by1 - by0 + 1);
    eyes->LeftScore = darkest(s, w, h, x0 + fw / 10, by0, cx - fw / 20, by1, r, bandMean,
                              &eyes->LeftX, &eyes->LeftY);
    eyes->RightScore = darkest(s, w, h, cx + fw / 20, by0, x1 - fw / 10, by1, r, bandMean,
                               &eyes->RightX, &eyes->RightY);
    free(s);

    int dx = eyes->RightX - eyes->LeftX, dy = eyes->RightY - eyes->LeftY;
    if (eyes->LeftScore < MIN_EYE_SCORE || eyes->RightScore < MIN_EYE_SCORE || dx < MIN_EYE_DISTANCE)
        return HW_NOTPERMIT;
    /* A strict detection also wants a clear face, clear eyes and a head that is not inclined. */
    if (strict && (faceScore < STRICT_FACE_SCORE || eyes->LeftScore < STRICT_EYE_SCORE
                   || eyes->RightScore < STRICT_EYE_SCORE || abs(dy) * 4 > dx))
        return HW_NOTPERMIT;
    return HW_OK;
}

/* The feature of the face the eyes place: GRID x GRID grey means in the eye frame. */
static int extract(const unsigned char *img, int w, int h, const EyesLayout *e, signed char *feature)
{
    if (!img || !e || w < 1 || h < 1)
        return HW_INVALIDARG;
    if (e->LeftX < 0 || e->RightX >= w || e->LeftY < 0 || e->LeftY >= h || e->RightY < 0 || e->RightY >= h)
        return HW_INVALIDARG;
    double dx = e->RightX - e->LeftX, dy = e->RightY - e->LeftY, d = sqrt(dx * dx + dy * dy);
    if (d < MIN_EYE_DISTANCE)
        return HW_INVALIDARG;

    long long *s = sum_table(img, w, h);
    if (!s)
        return HW_FAIL;
    double ux = dx / d, uy = dy / d;               /* along the eyes */
    double vx = -uy, vy = ux;                      /* down the face */
    double mx = (e->LeftX + e->RightX) / 2.0, my = (e->LeftY + e->RightY) / 2.0;
    int r = (int)(d / GRID + 0.5);
    double v[FEATURE_BYTES], sum = 0, sq = 0;
    for (int j = 0; j < GRID; j++) {
        double b = -0.6 + 2.2 * (j + 0.5) / GRID;  /* from the brow to the chin */
        for (int i = 0; i < GRID; i++) {
            double a = -1.0 + 2.0 * (i + 0.5) / GRID; /* from cheek to cheek */
            int px = (int)floor(mx + d * (a * ux + b * vx) + 0.5);
            int py = (int)floor(my + d * (a * uy + b * vy) + 0.5);
            double m = box_mean(s, w, h, clampi(px, 0, w - 1), clampi(py, 0, h - 1), r);
            v[j * GRID + i] = m;
            sum += m;
            sq += m * m;
        }
    }
    free(s);
    double mean = sum / FEATURE_BYTES, var = sq / FEATURE_BYTES - mean * mean;
    double sd = sqrt(var > 0 ? var : 0);
    if (sd < 4)
        return HW_NOTPERMIT;   /* nothing to tell faces apart by */
    for (int k = 0; k < FEATURE_BYTES; k++)
        feature[k] = (signed char)clampi((int)floor((v[k] - mean) / sd * 32 + 0.5), -127, 127);
    return HW_OK;
}

static int similarity(const signed char *a, const signed char *b)
{
    long long ab = 0, aa = 0, bb = 0;
    for (int k = 0; k < FEATURE_BYTES; k++) {
        ab += a[k] * b[k];
        aa += a[k] * a[k];
        bb += b[k] * b[k];
    }
    if (aa == 0 || bb == 0 || ab <= 0)
        return 0;
    return clampi((int)(ab / sqrt((double)aa * bb) * SCORE_MAX + 0.5), 0, SCORE_MAX);
}

/* Features a cell holds: FaceNumber, as far as its buffer reaches. */
static int cell_count(const FaceTemplateCell *c)
{
    if (!c->Buffer || c->BufferSize < FEATURE_BYTES || c->FaceNumber <= 0)
        return 0;
    int n = c->BufferSize / FEATURE_BYTES;
    return c->FaceNumber < n ? c->FaceNumber : n;
}

/* Best score of the feature against one cell. */
static int cell_score(const FaceTemplateCell *c, const signed char *feature)
{
    int best = 0, n = cell_count(c);
    for (int k = 0; k < n; k++) {
        int sc = similarity(c->Buffer + (size_t)k * FEATURE_BYTES, feature);
        if (sc > best)
            best = sc;
    }
    return best;
}

int HWFR_Init(void)
{
    __sync_add_and_fetch(&g_users, 1);
    return HW_OK;
}

int HWFR_Release(void)
{
    if (__sync_fetch_and_sub(&g_users, 1) <= 0) {
        __sync_add_and_fetch(&g_users, 1);
        return HW_FAIL;
    }
    return HW_OK;
}

int HWFR_DetectFaceAndEye(const unsigned char *img, int w, int h, int isStrict, FaceLayout *face, EyesLayout *eyes)
{
    if (g_users <= 0)
        return HW_FAIL;
    return detect(img, w, h, isStrict, face, eyes);
}

int HWFR_SetMaxTempletFeatureNumber(int number)
{
    if (number < 1 || number > MAX_FEATURES)
        return HW_INVALIDARG;
    g_maxFeatures = number;
    return HW_OK;
}

int HWFR_GetFeatureBufferSize(int number, int *size)
{
    if (!size || number < 1 || number > MAX_FEATURES)
        return HW_INVALIDARG;
    *size = number * FEATURE_BYTES;
    return HW_OK;
}

int HWFR_SetEnrollThreshold(int threshold)
{
    if (threshold < 0 || threshold > SCORE_MAX)
        return HW_INVALIDARG;
    g_enrollThreshold = threshold;
    return HW_OK;
}

/*
 * Adds the feature of the face the eyes place to the cell. A cell that already holds features
 * takes only a face within the enroll threshold (SCORE_MAX - score) of one of them. A full cell
 * (the set maximum, or its buffer) drops its oldest feature.
 */
int HWFR_AddTempletFeature(const unsigned char *img, int w, int h, const EyesLayout *eyes, FaceTemplateCell *cell)
{
    if (g_users <= 0)
        return HW_FAIL;
    if (!cell || !cell->Buffer)
        return HW_INVALIDARG;
    int cap = cell->BufferSize / FEATURE_BYTES;
    if (cap > g_maxFeatures)
        cap = g_maxFeatures;
    if (cap < 1)
        return HW_INVALIDARG;

    signed char feature[FEATURE_BYTES];
    int status = extract(img, w, h, eyes, feature);
    if (status != HW_OK)
        return status;

    int n = cell_count(cell);
    if (n > 0 && SCORE_MAX - cell_score(cell, feature) > g_enrollThreshold)
        return HW_NOTPERMIT;
    if (n >= cap) {
        int drop = n - cap + 1;
        memmove(cell->Buffer, cell->Buffer + (size_t)drop * FEATURE_BYTES, (size_t)(n - drop) * FEATURE_BYTES);
        n -= drop;
    }
    memcpy(cell->Buffer + (size_t)n * FEATURE_BYTES, feature, FEATURE_BYTES);
    cell->FaceNumber = n + 1;
    return HW_OK;
}

/*
 * 1:N search: Owner is the Index of the cell holding the nearest feature and Score its score.
 * Below MATCH_SCORE nobody is recognised: HW_FAIL with Owner -1 (Score still the best found).
 */
int HWFR_RecognizeFace(const unsigned char *img, int w, int h, const EyesLayout *eyes,
                       const FaceTemplateCell *cells, int size, int *owner, int *score)
{
    if (!owner || !score)
        return HW_INVALIDARG;
    *owner = -1;
    *score = 0;
    if (g_users <= 0)
        return HW_FAIL;
    if (size < 0 || (size > 0 && !cells))
        return HW_INVALIDARG;

    signed char feature[FEATURE_BYTES];
    int status = extract(img, w, h, eyes, feature);
    if (status != HW_OK)
        return status;

    int best = -1, who = -1;
    for (int i = 0; i < size; i++) {
        int sc = cell_score(&cells[i], feature);
        if (sc > best) {
            best = sc;
            who = cells[i].Index;
        }
    }
    *score = best > 0 ? best : 0;
    if (best < MATCH_SCORE)
        return HW_FAIL;
    *owner = who;
    return HW_OK;
}

/* 1:1 check against the cells whose Index is owner (-1: any cell). */
int HWFR_VerifyFaceByID(const unsigned char *img, int w, int h, const EyesLayout *eyes,
                        const FaceTemplateCell *cells, int size, int owner)
{
    if (g_users <= 0)
        return HW_FAIL;
    if (size < 0 || (size > 0 && !cells))
        return HW_INVALIDARG;

    signed char feature[FEATURE_BYTES];
    int status = extract(img, w, h, eyes, feature);
    if (status != HW_OK)
        return status;

    int best = -1;
    for (int i = 0; i < size; i++)
        if (owner == -1 || cells[i].Index == owner) {
            int sc = cell_score(&cells[i], feature);
            if (sc > best)
                best = sc;
        }
    if (best < 0)
        return HW_INVALIDARG;
    return best >= MATCH_SCORE ? HW_OK : HW_FAIL;
}
