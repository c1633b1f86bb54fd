/*
 * Stand-in for the Windows print spooler (winspool.Drv), which does not exist here. It exports
 * the seven functions that FedExPrinterHelper imports. The printers are the subfolders of the
 * folder named by the environment variable WINSPOOL_DIR; each document, from StartDocPrinterA to
 * EndDocPrinter, becomes one file in its printer's folder holding the bytes written to it.
 * Every BOOL returned is exactly 1 or 0. Build: gcc -shared -fPIC -o libwinspool.Drv.so winspool.c
 */
#include <limits.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <unistd.h>

typedef int BOOL;

typedef struct {
    char *pDocName;
    char *pOutputFile;
    char *pDatatype;
} DOC_INFO_1A;

typedef struct {
    char folder[PATH_MAX];
    FILE *document;
} Printer;

BOOL OpenPrinterA(const char *name, void **handle, void *defaults)
{
    const char *spool = getenv("WINSPOOL_DIR");
    struct stat info;
    Printer *printer;
    *handle = NULL;
    if (spool == NULL || name == NULL)
        return 0;
    printer = calloc(1, sizeof(Printer));
    snprintf(printer->folder, sizeof printer->folder, "%s/%s", spool, name);
    if (stat(printer->folder, &info) != 0 || !S_ISDIR(info.st_mode)) {
        free(printer);
        return 0;
    }
    *handle = printer;
    return 1;
}

BOOL ClosePrinter(void *handle)
{
    Printer *printer = handle;
    if (printer == NULL)
        return 0;
    if (printer->document != NULL)
        fclose(printer->document);
    free(printer);
    return 1;
}

BOOL StartDocPrinterA(void *handle, int level, DOC_INFO_1A *info)
{
    Printer *printer = handle;
    char path[PATH_MAX + 16];
    int descriptor;
    if (printer == NULL || printer->document != NULL)
        return 0;
    snprintf(path, sizeof path, "%s/doc-XXXXXX", printer->folder);
    descriptor = mkstemp(path);
    if (descriptor < 0)
        return 0;
    printer->document = fdopen(descriptor, "wb");
    return printer->document != NULL;
}

BOOL EndDocPrinter(void *handle)
{
    Printer *printer = handle;
    if (printer == NULL || printer->document == NULL)
        return 0;
    fclose(printer->document);
    printer->document = NULL;
    return 1;
}

BOOL StartPagePrinter(void *handle)
{
    Printer *printer = handle;
    return printer != NULL && printer->document != NULL;
}

BOOL EndPagePrinter(void *handle)
{
    Printer *printer = handle;
    return printer != NULL && printer->document != NULL;
}

BOOL WritePrinter(void *handle, const void *bytes, int count, int *written)
{
    Printer *printer = handle;
    *written = 0;
    if (printer == NULL || printer->document == NULL || count < 0)
        return 0;
    *written = (int)fwrite(bytes, 1, (size_t)count, printer->document);
    return *written == count;
}
