/* Stand-in for the Windows build of libmecab.dll (and libmecab64.dll) that GenUserDic calls: it hands
   mecab_dict_index on to Debian's libmecab.so.2, with the Windows path separators ('\') in the arguments
   turned into '/', as the Windows DLL accepts them. */
#include <dlfcn.h>
#include <stdlib.h>
#include <string.h>

int mecab_dict_index(int argc, char **argv)
{
    static int (*dict_index)(int, char **);
    if (!dict_index) {
        void *libmecab = dlopen("libmecab.so.2", RTLD_NOW | RTLD_LOCAL);
        dict_index = libmecab ? (int (*)(int, char **))dlsym(libmecab, "mecab_dict_index") : NULL;
        if (!dict_index) return -1;
    }
    char **args = calloc(argc + 1, sizeof(char *));
    for (int i = 0; i < argc; i++) {
        args[i] = strdup(argv[i]);
        for (char *p = args[i]; *p; p++) if (*p == '\\') *p = '/';
    }
    int result = dict_index(argc, args);
    for (int i = 0; i < argc; i++) free(args[i]);
    free(args);
    return result;
}
