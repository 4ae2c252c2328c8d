/*
 * Stand-in for the native Engine.dll, which can't be had: the two exports that Program.cs calls,
 * built by Program.csproj into libEngine.so beside Program.exe.
 */
#include <stdio.h>
#include <stdlib.h>

typedef void (*ProgressCallback)(int value);
typedef char *(*GetFilePathCallback)(const char *filter);

#define STEPS 10

/* Works through STEPS steps and reports each step's progress, 0 to 100. */
void DoWork(ProgressCallback callback)
{
    for(int step = 0; step <= STEPS; step++)
    {
        callback(step * 100 / STEPS);
    }
}

/* Asks the program for a file and prints its path and size in bytes. */
void ProcessFile(GetFilePathCallback callback)
{
    char *path = callback("Text files (*.txt)|*.txt|All files (*.*)|*.*");
    if(path == NULL)
    {
        printf("No file was chosen\n");
    }
    else
    {
        FILE *file = fopen(path, "rb");
        if(file == NULL)
        {
            printf("Cannot open %s\n", path);
        }
        else
        {
            long size = 0;
            while(fgetc(file) != EOF)
            {
                size++;
            }
            fclose(file);
            printf("%s: %ld bytes\n", path, size);
        }
        free(path);
    }
    fflush(stdout);
}
