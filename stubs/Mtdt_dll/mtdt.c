/*
 * Stand-in for the product's native Mtdt_dll.dll, which cannot be had here.
 * Only the functions the programs call are written; each returns 0 on success.
 * make_message: writes the two strings it is given to the console.
 * The debug-file writer (set_compiler_string ... output_elf_dwarf_file) keeps what it is given
 * for target index 0 and writes a big-endian ELF32 file: the header, .text with the code image
 * bytes as given, .comment with the compiler string, and .symtab/.strtab with the global symbols
 * (labels in .text, other symbols absolute, a struct symbol sized by its type).
 * It writes NO DWARF: line number entries and struct/union types and members are accepted and
 * counted, not emitted.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <stdint.h>

int make_message(const char *msg1, const char *msg2, int type)
{
    (void)type;
    printf("%s", msg1 ? msg1 : "");
    if (msg2 && msg2[0])
        printf(" %s", msg2);
    printf("\n");
    fflush(stdout);
    return 0;
}

typedef struct { unsigned char *p; size_t n, cap; } buf_t;

/* appends n bytes of d (zeros if d is NULL) */
static int put(buf_t *b, const void *d, size_t n)
{
    if (b->n + n > b->cap) {
        size_t cap = b->cap ? b->cap : 256;
        while (cap < b->n + n)
            cap *= 2;
        unsigned char *q = realloc(b->p, cap);
        if (!q)
            return 1;
        b->p = q;
        b->cap = cap;
    }
    if (d)
        memcpy(b->p + b->n, d, n);
    else
        memset(b->p + b->n, 0, n);
    b->n += n;
    return 0;
}
static int put16(buf_t *b, uint32_t v) { unsigned char c[2] = { v >> 8, v }; return put(b, c, 2); }
static int put32(buf_t *b, uint32_t v) { unsigned char c[4] = { v >> 24, v >> 16, v >> 8, v }; return put(b, c, 4); }

enum { GST_Label = 12, GST_Struct = 14, GST_Union = 15 };  /* GasketSymbolType */
enum { GTT_INVALID = 0, GTT_MC33816 = 3 };                 /* GasketTargetType */

static buf_t code, comment, symtab, strtab;
static buf_t types;                     /* uint32_t size of each type, id = index + 1 */
static unsigned members, line_entries;  /* accepted, not emitted */

/* the empty name and the null symbol that open .strtab and .symtab */
static int symtab_open(void)
{
    return (strtab.n == 0 && put(&strtab, NULL, 1)) || (symtab.n == 0 && put(&symtab, NULL, 16));
}

int set_compiler_string(int target_index, const char *compiler_str)
{
    if (target_index != 0)
        return 1;
    comment.n = 0;
    return put(&comment, compiler_str, strlen(compiler_str) + 1);
}

int add_struct_union_type(int target_index, const char *file_name, const char *type_name,
                          int is_struct, uint32_t size, uint32_t *type_id)
{
    (void)file_name; (void)type_name; (void)is_struct;
    if (target_index != 0 || put(&types, &size, sizeof size))
        return 1;
    *type_id = types.n / sizeof size;
    return 0;
}

int add_struct_union_member(int target_index, uint32_t su_type_id, const char *member_name,
                            int is_bitfield, int sym_type, uint32_t type_id, uint32_t offset,
                            uint32_t size)
{
    (void)member_name; (void)is_bitfield; (void)sym_type; (void)type_id; (void)offset; (void)size;
    if (target_index != 0 || su_type_id == 0 || su_type_id > types.n / sizeof(uint32_t))
        return 1;
    members++;
    return 0;
}

int add_global_symbol(int target_index, const char *file_name, const char *sym_name,
                      int storage_class, int sym_type, int addr_mode, uint32_t type_id,
                      uint32_t addr_or_val)
{
    (void)file_name; (void)storage_class; (void)addr_mode;
    uint32_t size = 0;
    if (target_index != 0 || !sym_name[0])
        return 1;
    if ((sym_type == GST_Struct || sym_type == GST_Union) && type_id > 0 &&
        type_id <= types.n / sizeof size)
        size = ((uint32_t *)types.p)[type_id - 1];
    if (symtab_open())
        return 1;
    /* Elf32_Sym: name, value, size, info (STB_GLOBAL, STT_NOTYPE/STT_OBJECT), other, shndx */
    if (put32(&symtab, strtab.n) || put32(&symtab, addr_or_val) || put32(&symtab, size) ||
        put(&symtab, sym_type == GST_Label ? "\x10" : "\x11", 1) || put(&symtab, NULL, 1) ||
        put16(&symtab, sym_type == GST_Label ? 1 : 0xfff1 /* .text : SHN_ABS */))
        return 1;
    return put(&strtab, sym_name, strlen(sym_name) + 1);
}

int add_line_number_entry(int target_index, const char *file_name, uint32_t line, uint32_t addr)
{
    (void)file_name; (void)line; (void)addr;
    if (target_index != 0)
        return 1;
    line_entries++;
    return 0;
}

int write_code_image(int target_type, const unsigned char *code_image, int size)
{
    if (target_type == GTT_INVALID || target_type > GTT_MC33816 || size < 0)
        return 1;
    code.n = 0;
    return put(&code, code_image, size);
}

int output_elf_dwarf_file(int target_index, int target_type, const char *file_name)
{
    static const char shstr[] = "\0.text\0.comment\0.symtab\0.strtab\0.shstrtab";
    /* per section 1..5: name, type, flags, link, info, align, entsize */
    static const uint32_t sh[5][7] = {
        { 1, 1, 6, 0, 0, 2, 0 },     /* .text     PROGBITS  ALLOC|EXECINSTR */
        { 7, 1, 0x30, 0, 0, 1, 1 },  /* .comment  PROGBITS  MERGE|STRINGS */
        { 16, 2, 0, 4, 1, 4, 16 },   /* .symtab   SYMTAB, names in 4, all symbols global */
        { 24, 3, 0, 0, 0, 1, 0 },    /* .strtab */
        { 32, 3, 0, 0, 0, 1, 0 },    /* .shstrtab */
    };
    buf_t shs = { (unsigned char *)shstr, sizeof shstr, sizeof shstr };
    const buf_t *sec[5] = { &code, &comment, &symtab, &strtab, &shs };
    buf_t f = { 0 };
    uint32_t off[5], o = 52;
    int i, err = 0;
    FILE *fp;

    if (target_index != 0 || target_type == GTT_INVALID || target_type > GTT_MC33816 ||
        symtab_open())
        return 1;
    for (i = 0; i < 5; i++) {
        o = (o + 3) & ~3u;
        off[i] = o;
        o += sec[i]->n;
    }
    o = (o + 3) & ~3u;
    /* Elf32_Ehdr: ELFCLASS32, ELFDATA2MSB, ET_EXEC, EM_NONE, 6 sections, names in 5 */
    err |= put(&f, "\x7f" "ELF\x01\x02\x01", 7) || put(&f, NULL, 9);
    err |= put16(&f, 2) || put16(&f, 0) || put32(&f, 1) || put32(&f, 0) || put32(&f, 0);
    err |= put32(&f, o) || put32(&f, 0) || put16(&f, 52) || put16(&f, 0) || put16(&f, 0);
    err |= put16(&f, 40) || put16(&f, 6) || put16(&f, 5);
    for (i = 0; i < 5; i++)
        err |= put(&f, NULL, off[i] - f.n) || put(&f, sec[i]->p, sec[i]->n);
    err |= put(&f, NULL, o - f.n) || put(&f, NULL, 40);  /* section header 0 */
    for (i = 0; i < 5; i++)
        err |= put32(&f, sh[i][0]) || put32(&f, sh[i][1]) || put32(&f, sh[i][2]) ||
               put32(&f, 0) || put32(&f, off[i]) || put32(&f, sec[i]->n) ||
               put32(&f, sh[i][3]) || put32(&f, sh[i][4]) || put32(&f, sh[i][5]) ||
               put32(&f, sh[i][6]);
    if (!err && (fp = fopen(file_name, "wb")) != NULL) {
        err = fwrite(f.p, 1, f.n, fp) != f.n;
        err |= fclose(fp) != 0;
    } else
        err = 1;
    free(f.p);
    return err;
}
