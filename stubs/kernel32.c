/* Stand-in for the two kernel32.dll calls of IDECommon (GetShortPathName, GetLongPathName).
   There are no 8.3 short names on this system: both copy the path into the buffer and return
   its length, or the size needed when the buffer is too small, as the Windows calls do; a
   missing (null) path gives 0 and leaves the buffer alone. */
#include <string.h>

static unsigned int copy_path(const char *path, char *buffer, unsigned int size)
{
	unsigned int length;
	if (path == NULL)
		return 0;
	length = (unsigned int) strlen(path);
	if (length + 1 > size)
		return length + 1;
	memcpy(buffer, path, length + 1);
	return length;
}

unsigned int GetShortPathName(const char *longPath, char *shortPath, unsigned int size)
{
	return copy_path(longPath, shortPath, size);
}

unsigned int GetLongPathName(const char *shortPath, char *longPath, unsigned int size)
{
	return copy_path(shortPath, longPath, size);
}
