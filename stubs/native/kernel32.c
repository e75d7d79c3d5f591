/*
 * Stand-in for kernel32.dll's GetPrivateProfileString and WritePrivateProfileString (the ANSI
 * forms), the two Windows calls that INIFile.cs makes. Under mono the app config maps
 * kernel32.dll to this library; mono passes the strings as UTF-8 char * and the StringBuilder as
 * a char buffer of nSize characters or more.
 *
 * The INI file holds "[section]" lines and "key=value" lines under them. Section and key names
 * compare case-insensitively, as on Windows, and blanks around names and values are trimmed on
 * read. Backslashes in the path are read as slashes.
 */
#define _GNU_SOURCE
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

/* Copies the path with each backslash turned into a slash; the caller frees it. */
static char *unix_path(const char *path)
{
	char *p = strdup(path);
	for (char *c = p; *c; c++)
		if (*c == '\\')
			*c = '/';
	return p;
}

/* Cuts the blanks (and the line end) from both ends of s, in place. */
static char *trim(char *s)
{
	while (isspace((unsigned char)*s))
		s++;
	char *end = s + strlen(s);
	while (end > s && isspace((unsigned char)end[-1]))
		*--end = '\0';
	return s;
}

/*
 * Reads one line, changed in place: returns 1 for "[name]" (name set), 2 for "name=value" (name
 * and value set), 0 for anything else.
 */
static int parse_line(char *line, char **name, char **value)
{
	char *s = trim(line);
	if (*s == '[') {
		char *close = strchr(s, ']');
		if (close == NULL)
			return 0;
		*close = '\0';
		*name = trim(s + 1);
		return 1;
	}
	char *eq = strchr(s, '=');
	if (eq == NULL)
		return 0;
	*eq = '\0';
	*name = trim(s);
	*value = trim(eq + 1);
	return 2;
}

/*
 * Copies the value of key in section into buf, cut to size - 1 bytes (not inside a UTF-8
 * character) and NUL-terminated, and returns the number of bytes copied. A missing file, section
 * or key gives lpDefault.
 */
int GetPrivateProfileString(const char *lpAppName, const char *lpKeyName, const char *lpDefault,
			    char *lpReturnedString, int nSize, const char *lpFileName)
{
	char *path = unix_path(lpFileName);
	FILE *f = fopen(path, "r");
	free(path);

	char *line = NULL, *found = NULL;
	size_t cap = 0;
	int in_section = 0;
	while (f != NULL && found == NULL && getline(&line, &cap, f) != -1) {
		char *name, *value;
		switch (parse_line(line, &name, &value)) {
		case 1:
			in_section = strcasecmp(name, lpAppName) == 0;
			break;
		case 2:
			if (in_section && strcasecmp(name, lpKeyName) == 0)
				found = value;
			break;
		}
	}
	if (f != NULL)
		fclose(f);

	const char *value = found ? found : (lpDefault ? lpDefault : "");
	int n = 0;
	if (nSize > 0) {
		n = strlen(value);
		if (n > nSize - 1) {
			n = nSize - 1;
			while (n > 0 && ((unsigned char)value[n] & 0xC0) == 0x80)
				n--;
		}
		memcpy(lpReturnedString, value, n);
		lpReturnedString[n] = '\0';
	}
	free(line);
	return n;
}

/*
 * Sets key in section to lpString, or removes the key when lpString is NULL. The file is created
 * if it is absent (its folder is not), a missing section is added at the end, a missing key at the
 * end of its section, and every other line is kept as it was. Returns nonzero on success.
 */
int WritePrivateProfileString(const char *lpAppName, const char *lpKeyName, const char *lpString,
			      const char *lpFileName)
{
	char *path = unix_path(lpFileName);
	FILE *in = fopen(path, "r");
	if (in == NULL && lpString == NULL) {
		free(path);
		return 1;
	}

	/* The new text is built in memory, then written over the file. */
	char *text = NULL;
	size_t text_len = 0;
	FILE *out = open_memstream(&text, &text_len);
	char *line = NULL;
	size_t cap = 0;
	int in_section = 0, done = 0;
	while (in != NULL && getline(&line, &cap, in) != -1) {
		char *copy = strdup(line), *name, *value;
		int kind = parse_line(copy, &name, &value);
		if (kind == 1) {
			if (in_section && !done && lpString != NULL) {
				fprintf(out, "%s=%s\n", lpKeyName, lpString);
				done = 1;
			}
			in_section = strcasecmp(name, lpAppName) == 0;
		}
		if (kind == 2 && in_section && strcasecmp(name, lpKeyName) == 0) {
			/* The key keeps the name it has in the file. */
			if (!done && lpString != NULL)
				fprintf(out, "%s=%s\n", name, lpString);
			done = 1;
			free(copy);
			continue;
		}
		free(copy);
		fputs(line, out);
		if (line[strlen(line) - 1] != '\n')
			fputc('\n', out);
	}
	if (!done && lpString != NULL) {
		if (!in_section)
			fprintf(out, "[%s]\n", lpAppName);
		fprintf(out, "%s=%s\n", lpKeyName, lpString);
	}
	fclose(out);
	if (in != NULL)
		fclose(in);
	free(line);

	FILE *f = fopen(path, "w");
	int ok = f != NULL && fwrite(text, 1, text_len, f) == text_len;
	if (f != NULL && fclose(f) != 0)
		ok = 0;
	free(text);
	free(path);
	return ok;
}
