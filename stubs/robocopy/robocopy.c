/* Stand-in for Windows' robocopy.exe, for running BackupRobo on Linux.
 *
 * Mirrors SRC to DEST the way BackupRobo's two robocopy runs expect. Switches understood
 * (case-insensitive): /MIR /E /PURGE /XD list /XF list /XJD /XJF /NP /L /V /TEE /FP /BYTES
 * /R:n /W:n /COPY:x /LOG:file /LOG+:file. Any other token starting with "/" is a path, since
 * Linux paths start with "/". "\" is a path separator everywhere. /V /FP /BYTES /NP are
 * always in effect; /COPY:x always copies data, mode bits and atime/mtime.
 * A regular source file without the owner-read bit counts as "Access is denied" even for
 * root. Files count as "same" when size matches and mtime is within 2 seconds.
 * Environment: ROBOCOPY_STANDIN_WAIT_SECONDS, when set, replaces the /W: wait between
 * retries (so tests need not wait /R:60 x /W:10).
 * Exit code: 1 copied, 2 extras, 4 mismatches, 8 failures, 16 fatal error.
 * Output: one line per item; failures are "YYYY/MM/DD hh:mm:ss ERROR n (0xXXXXXXXX) <action> <path>".
 */
#define _GNU_SOURCE
#include <ctype.h>
#include <dirent.h>
#include <errno.h>
#include <fcntl.h>
#include <ftw.h>
#include <limits.h>
#include <signal.h>
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <time.h>
#include <unistd.h>

enum { DIRS, FILES, BYTES };
enum { TOT, COP, SKIP, MIS, FAIL, EXTRA };
static long long st[3][6];
static char *src, *dst, *logpath, **xd, **xf, opts[4096];
static int nxd, nxf, sub, purge, xjd, xjf, listonly, totee, retries = 1000000, waitsec = 30;
static FILE *logfp;

static void out(const char *fmt, ...)
{
	va_list ap;
	if (logfp) { va_start(ap, fmt); vfprintf(logfp, fmt, ap); va_end(ap); }
	if (totee || !logfp) { va_start(ap, fmt); vprintf(fmt, ap); va_end(ap); }
}

static char *norm(const char *p)    /* "\" -> "/", no doubled or trailing separators */
{
	char *r = strdup(p), *w = r;
	for (; *p; p++) {
		char c = *p == '\\' ? '/' : *p;
		if (c != '/' || w == r || w[-1] != '/') *w++ = c;
	}
	if (w > r + 1 && w[-1] == '/') w--;
	*w = 0;
	return r;
}

static char *join(const char *a, const char *b)
{
	char *r;
	if (asprintf(&r, "%s%s%s", a, strcmp(a, "/") ? "/" : "", b) < 0) exit(16);
	return r;
}

static int wild(const char *p, const char *s)    /* * and ?, ASCII case-insensitive */
{
	for (; *p; p++, s++) {
		if (*p == '*') {
			while (*++p == '*');
			if (!*p) return 1;
			for (; *s; s++) if (wild(p, s)) return 1;
			return 0;
		}
		if (!*s || (*p != '?' && tolower((unsigned char)*p) != tolower((unsigned char)*s))) return 0;
	}
	return !*s;
}

static int excluded(char **l, int n, const char *name, const char *p1, const char *p2)
{
	for (int i = 0; i < n; i++) {
		if (strchr(l[i], '/')) { if (wild(l[i], p1) || wild(l[i], p2)) return 1; }
		else if (!strcmp(l[i], "*.*") || wild(l[i], name)) return 1;
	}
	return 0;
}

static const char *winerr(int e, int *code)
{
	switch (e) {
	case EACCES: case EPERM: *code = 5; return "Access is denied.";
	case ENOENT: *code = 2; return "The system cannot find the file specified.";
	case ENOTDIR: *code = 3; return "The system cannot find the path specified.";
	case ENOSPC: case EDQUOT: *code = 112; return "There is not enough space on the disk.";
	case EBUSY: case ETXTBSY: *code = 32; return "The process cannot access the file because it is being used by another process.";
	case EROFS: *code = 19; return "The media is write protected.";
	case EIO: *code = 1117; return "The request could not be performed because of an I/O device error.";
	case ENAMETOOLONG: *code = 206; return "The filename or extension is too long.";
	default: *code = e; return strerror(e);
	}
}

static void error(int e, const char *action, const char *path, const char *slash)
{
	char tb[32]; time_t t = time(NULL); int code;
	const char *msg = winerr(e, &code);
	strftime(tb, sizeof tb, "%Y/%m/%d %H:%M:%S", localtime(&t));
	out("%s ERROR %d (0x%08X) %s %s%s\n%s\n", tb, code, (unsigned)code, action, path, slash, msg);
}

static int mkdirs(const char *d)
{
	char *p = strdup(d);
	for (char *s = strchr(p + 1, '/'); s; s = strchr(s + 1, '/')) { *s = 0; mkdir(p, 0777); *s = '/'; }
	int r = mkdir(p, 0777) && errno != EEXIST ? errno : 0;
	free(p);
	return r;
}

static int copyfile(const char *s, const char *d, const struct stat *ss)    /* 0 or errno */
{
	static char buf[1 << 20];
	int e = 0, in, o;
	ssize_t n;
	struct stat ds;
	if (!(ss->st_mode & S_IRUSR)) return EACCES;
	if ((in = open(s, O_RDONLY)) < 0) return errno;
	if (listonly) { close(in); return 0; }
	if (!lstat(d, &ds) && S_ISLNK(ds.st_mode)) unlink(d);
	o = open(d, O_WRONLY | O_CREAT | O_TRUNC | O_NOFOLLOW, 0600);
	if (o < 0 && errno == EACCES && !chmod(d, 0600)) o = open(d, O_WRONLY | O_TRUNC | O_NOFOLLOW);
	if (o < 0) { e = errno; close(in); return e; }
	while ((n = read(in, buf, sizeof buf)) > 0)
		for (char *p = buf; n > 0; p += e, n -= e)
			if ((e = write(o, p, n)) < 0) goto fail;
	if (n < 0) goto fail;
	struct timespec ts[2] = { ss->st_atim, ss->st_mtim };
	fchmod(o, ss->st_mode & 07777);
	futimens(o, ts);
	close(in);
	return close(o) ? errno : 0;
fail:
	e = errno; close(in); close(o);
	return e;
}

static void dofile(const char *s, const char *d, const struct stat *ss)
{
	struct stat ds;
	const char *label = "New File";
	long long sz = ss->st_size;
	st[FILES][TOT]++; st[BYTES][TOT] += sz;
	if (!stat(d, &ds)) {
		if (S_ISDIR(ds.st_mode)) {
			out("\t*Mismatch\t\t%12lld\t%s\n", sz, s);
			st[FILES][MIS]++; st[BYTES][MIS] += sz;
			return;
		}
		long long diff = (ss->st_mtim.tv_sec - ds.st_mtim.tv_sec) * 1000000000LL + ss->st_mtim.tv_nsec - ds.st_mtim.tv_nsec;
		if (ds.st_size == sz && diff < 2000000000LL && diff > -2000000000LL) {
			out("\t    same      \t\t%12lld\t%s\n", sz, s);
			st[FILES][SKIP]++; st[BYTES][SKIP] += sz;
			return;
		}
		label = diff >= 2000000000LL ? "Newer" : diff <= -2000000000LL ? "Older" : "Changed";
	}
	out("\t    %-10s\t\t%12lld\t%s\n", label, sz, s);
	for (int try = 0;; try++) {
		int e = copyfile(s, d, ss);
		if (!e) { st[FILES][COP]++; st[BYTES][COP] += sz; return; }
		error(e, "Copying File", s, "");
		if (try >= retries || listonly) break;
		const char *w = getenv("ROBOCOPY_STANDIN_WAIT_SECONDS");
		int sec = w ? atoi(w) : waitsec;
		out("Waiting %d seconds... Retrying...\n", sec);
		sleep(sec);
	}
	out("ERROR: RETRY LIMIT EXCEEDED.\n");
	st[FILES][FAIL]++; st[BYTES][FAIL] += sz;
}

static int rmone(const char *p, const struct stat *sb, int type, struct FTW *f)
{
	(void)sb; (void)f;
	return type == FTW_DP ? rmdir(p) : unlink(p);
}

static int nodots(const struct dirent *e) { return strcmp(e->d_name, ".") && strcmp(e->d_name, ".."); }

static void extras(const char *s, const char *d)    /* DEST items missing from SRC */
{
	struct dirent **l;
	int n = scandir(d, &l, nodots, alphasort);
	if (n < 0) { error(errno, "Scanning Destination Directory", d, "/"); st[DIRS][FAIL]++; return; }
	for (int i = 0; i < n; i++) {
		char *sp = join(s, l[i]->d_name), *dp = join(d, l[i]->d_name);
		struct stat ls, ts;
		if (lstat(sp, &ls) && !lstat(dp, &ls)) {
			int link = S_ISLNK(ls.st_mode), isdir = !stat(dp, &ts) && S_ISDIR(ts.st_mode);
			if (link && isdir ? xjd : link ? xjf : 0) ;
			else if (isdir && !link) {
				if (!excluded(xd, nxd, l[i]->d_name, dp, sp)) {
					out("\t*EXTRA Dir \t%8d\t%s/\n", -1, dp);
					st[DIRS][EXTRA]++;
					if (purge && !listonly && nftw(dp, rmone, 16, FTW_DEPTH | FTW_PHYS)) {
						error(errno, "Deleting Extra Directory", dp, "/");
						st[DIRS][FAIL]++;
					}
				}
			} else if (!excluded(xf, nxf, l[i]->d_name, dp, sp)) {
				long long sz = link ? 0 : ls.st_size;
				out("\t*EXTRA File\t\t%12lld\t%s\n", sz, dp);
				st[FILES][EXTRA]++; st[BYTES][EXTRA] += sz;
				if (purge && !listonly && unlink(dp)) {
					error(errno, "Deleting Extra File", dp, "");
					st[FILES][FAIL]++;
				}
			}
		}
		free(sp); free(dp); free(l[i]);
	}
	free(l);
}

static void mirror(const char *s, const char *d, int dexists)
{
	struct dirent **l;
	struct stat *sts;
	int n = scandir(s, &l, nodots, alphasort), files = 0;
	st[DIRS][TOT]++;
	if (n < 0) { error(errno, "Scanning Source Directory", s, "/"); st[DIRS][FAIL]++; return; }
	sts = calloc(n + 1, sizeof *sts);
	for (int i = 0; i < n; i++) {    /* classify; mode 0 marks a skipped item */
		char *sp = join(s, l[i]->d_name);
		struct stat ls;
		int ok = !lstat(sp, &ls) && !stat(sp, &sts[i]);
		int link = ok && S_ISLNK(ls.st_mode), isdir = ok && S_ISDIR(sts[i].st_mode);
		if (!ok || (link && (isdir ? xjd : xjf)) || (!isdir && !S_ISREG(sts[i].st_mode))
		    || (isdir && (excluded(xd, nxd, l[i]->d_name, sp, "") || !strcmp(sp, dst)))
		    || (!isdir && excluded(xf, nxf, l[i]->d_name, sp, "")))
			sts[i].st_mode = 0;
		files += S_ISREG(sts[i].st_mode);
		free(sp);
	}
	out("\t%-10s\t%8d\t%s/\n", dexists ? "" : "  New Dir", files, s);
	if (dexists) st[DIRS][SKIP]++;
	else {
		int e = listonly ? 0 : mkdirs(d);
		if (e) { error(e, "Creating Destination Directory", d, "/"); st[DIRS][FAIL]++; goto done; }
		st[DIRS][COP]++;
	}
	if (dexists) extras(s, d);
	for (int i = 0; i < n; i++)
		if (S_ISREG(sts[i].st_mode)) {
			char *sp = join(s, l[i]->d_name), *dp = join(d, l[i]->d_name);
			dofile(sp, dp, &sts[i]);
			free(sp); free(dp);
		}
	for (int i = 0; i < n && sub; i++)
		if (S_ISDIR(sts[i].st_mode)) {
			char *sp = join(s, l[i]->d_name), *dp = join(d, l[i]->d_name);
			struct stat ds;
			int ex = !stat(dp, &ds);
			if (ex && !S_ISDIR(ds.st_mode)) {
				out("\t*Mismatch \t%8d\t%s/\n", -1, sp);
				st[DIRS][TOT]++; st[DIRS][MIS]++;
			} else mirror(sp, dp, ex);
			free(sp); free(dp);
		}
done:
	for (int i = 0; i < n; i++) free(l[i]);
	free(l); free(sts);
}

static int isopt(const char *a, const char *o)
{
	size_t n = strlen(o);
	return o[n - 1] == ':' ? !strncasecmp(a, o, n) : !strcasecmp(a, o);
}

int main(int argc, char **argv)
{
	char self[PATH_MAX], tb[64];
	struct stat a, b;
	ssize_t sl = readlink("/proc/self/exe", self, sizeof self - 16);
	if (sl > 0) {    /* run from a copy not named robocopy.exe: Mono names the process after */
		char *base;  /* /proc/<pid>/exe, so become the sibling robocopy.exe (same pid) */
		self[sl] = 0;
		base = strrchr(self, '/');
		if (base && strcmp(base + 1, "robocopy.exe") && !stat("/proc/self/exe", &a)) {
			strcpy(base + 1, "robocopy.exe");
			if (!stat(self, &b) && (a.st_ino != b.st_ino || a.st_dev != b.st_dev) && !access(self, X_OK)) {
				argv[0] = "robocopy.exe";
				execv(self, argv);
			}
		}
	}
	setvbuf(stdout, NULL, _IOLBF, 0);
	signal(SIGPIPE, SIG_IGN);
	xd = calloc(argc, sizeof *xd); xf = calloc(argc, sizeof *xf);
	int list = 0, logappend = 0;
	for (int i = 1; i < argc; i++) {
		char *t = argv[i];
		if (!*t) continue;
		static const char *known[] = { "/MIR", "/E", "/PURGE", "/XD", "/XF", "/XJD", "/XJF", "/NP", "/L", "/V",
			"/TEE", "/FP", "/BYTES", "/R:", "/W:", "/COPY:", "/LOG:", "/LOG+:", NULL };
		int k = 0;
		while (known[k] && !isopt(t, known[k])) k++;
		if (!known[k]) {
			if (list == 1) xd[nxd++] = norm(t);
			else if (list == 2) xf[nxf++] = norm(t);
			else if (!src) src = norm(t);
			else if (!dst) dst = norm(t);
			else { printf("\nERROR : Invalid Parameter #%d : \"%s\"\n", i, t); return 16; }
			continue;
		}
		list = 0;
		if (strlen(opts) + strlen(t) < sizeof opts - 2) strcat(strcat(opts, t), " ");
		if (isopt(t, "/MIR")) sub = purge = 1;
		else if (isopt(t, "/E")) sub = 1;
		else if (isopt(t, "/PURGE")) purge = 1;
		else if (isopt(t, "/XD")) list = 1;
		else if (isopt(t, "/XF")) list = 2;
		else if (isopt(t, "/XJD")) xjd = 1;
		else if (isopt(t, "/XJF")) xjf = 1;
		else if (isopt(t, "/L")) listonly = 1;
		else if (isopt(t, "/TEE")) totee = 1;
		else if (isopt(t, "/R:")) retries = atoi(t + 3);
		else if (isopt(t, "/W:")) waitsec = atoi(t + 3);
		else if (isopt(t, "/LOG:")) logpath = norm(t + 5), logappend = 0;
		else if (isopt(t, "/LOG+:")) logpath = norm(t + 6), logappend = 1;
	}
	if (!src || !dst) { printf("\nERROR : No %s Directory Specified.\n", src ? "Destination" : "Source"); return 16; }
	if (logpath && !(logfp = fopen(logpath, logappend ? "a" : "w"))) {
		error(errno, "Opening Log File", logpath, "");
		return 16;
	}
	if (logfp) setvbuf(logfp, NULL, _IOLBF, 0);
	time_t now = time(NULL);
	strftime(tb, sizeof tb, "%A, %B %d, %Y %H:%M:%S", localtime(&now));
	const char *bar = "-------------------------------------------------------------------------------";
	out("\n%s\n   ROBOCOPY     ::     Robust File Copy (stand-in for Linux)\n%s\n\n", bar, bar);
	out("  Started : %s\n   Source : %s/\n     Dest : %s/\n\n    Files : *.*\n\n", tb, src, dst);
	out("Exc Files :");
	for (int i = 0; i < nxf; i++) out(" %s", xf[i]);
	out("\n Exc Dirs :");
	for (int i = 0; i < nxd; i++) out(" %s", xd[i]);
	out("\n  Options : *.* %s\n\n%s\n\n", opts, bar);
	struct stat ss, ds;
	int e = stat(src, &ss) ? errno : S_ISDIR(ss.st_mode) ? 0 : ENOTDIR;
	if (e) {
		error(e, "Accessing Source Directory", src, "/");
		return 16;
	}
	int dex = !stat(dst, &ds);
	if (dex && !S_ISDIR(ds.st_mode)) {
		error(ENOTDIR, "Accessing Destination Directory", dst, "/");
		return 16;
	}
	mirror(src, dst, dex);
	now = time(NULL);
	strftime(tb, sizeof tb, "%A, %B %d, %Y %H:%M:%S", localtime(&now));
	out("\n%s\n\n               Total    Copied   Skipped  Mismatch    FAILED    Extras\n", bar);
	static const char *rows[] = { "Dirs", "Files", "Bytes" };
	for (int r = 0; r < 3; r++)
		out("%9s :%10lld%10lld%10lld%10lld%10lld%10lld\n", rows[r], st[r][TOT], st[r][COP], st[r][SKIP],
		    st[r][MIS], st[r][FAIL], st[r][EXTRA]);
	out("\n   Ended : %s\n\n", tb);
	int rc = (st[FILES][COP] ? 1 : 0) | (st[FILES][EXTRA] || st[DIRS][EXTRA] ? 2 : 0)
	       | (st[FILES][MIS] || st[DIRS][MIS] ? 4 : 0) | (st[FILES][FAIL] || st[DIRS][FAIL] ? 8 : 0);
	if (logfp) fclose(logfp);
	return rc;
}
