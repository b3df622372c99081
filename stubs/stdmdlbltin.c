/* Stand-in for the CAD host's native library: a table of lines; a descriptor is a line's number, from 1. */
#include <math.h>
#include <string.h>

static double lines[4096][6];
static int count;

int addLine(const double *line)
{
    memcpy(lines[count], line, sizeof lines[0]);
    return ++count;
}

void getLine(int descr, double *line)
{
    memcpy(line, lines[descr - 1], sizeof lines[0]);
}

/* Copies line in, moved distance along normal x (end - start). */
int mdlElmdscr_copyParallel(int *out, int in, const double *point, double distance, const double *normal)
{
    const double *line = lines[in - 1];
    double v[3], copy[6];
    for (int i = 0, j = 1, k = 2; i < 3; i++, j = (j + 1) % 3, k = (k + 1) % 3)
        v[i] = normal[j] * (line[k + 3] - line[k]) - normal[k] * (line[j + 3] - line[j]);
    double length = sqrt(v[0] * v[0] + v[1] * v[1] + v[2] * v[2]);
    if (length == 0)
        return 1;
    for (int i = 0; i < 6; i++)
        copy[i] = line[i] + distance * v[i % 3] / length;
    *out = addLine(copy);
    return 0;
}
