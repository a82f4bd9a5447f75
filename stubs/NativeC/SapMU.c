/* Stand-in for the native SapMU library: only BaseCalc_Evaluate2, the expression evaluator.
   It evaluates an expression of numbers, names, + - * / and parentheses, where each name takes
   its value from a list "Name=value;Name2=value2;". A value may itself be an expression; when a
   name is listed twice the later entry wins. Strings are UTF-16, as the caller marshals them. */

#define _GNU_SOURCE
#include <locale.h>
#include <stdlib.h>

#define EVAL_OK 0
#define EVAL_NO_NAME 1
#define EVAL_SYNTAX 2
#define EVAL_DIV_ZERO 3
#define EVAL_TOO_DEEP 4
#define EVAL_NO_ARG 5

#define MAX_DEPTH 16

typedef unsigned short wch;

typedef struct
{
  const wch *p;     /* current position */
  const wch *end;   /* end of the text being parsed */
  const wch *vals;  /* the Name=value; list */
  int depth;        /* nesting of values that refer to other names */
  int err;
} Ctx;

static double Expr( Ctx *c );
static int EvalText( const wch *beg, const wch *end, const wch *vals, int depth, double *res );

static int IsSpace( wch ch ) { return ch == ' ' || ch == '\t' || ch == '\r' || ch == '\n'; }
static int IsDigit( wch ch ) { return ch >= '0' && ch <= '9'; }
static int IsNameStart( wch ch ) { return (ch >= 'A' && ch <= 'Z') || (ch >= 'a' && ch <= 'z') || ch == '_' || ch >= 0x80; }
static int IsNameChar( wch ch ) { return IsNameStart( ch ) || IsDigit( ch ); }

static size_t Len( const wch *s )
{
  size_t n = 0;
  while( s[n] ) n++;
  return n;
}

static void Trim( const wch **beg, const wch **end )
{
  while( *beg < *end && IsSpace( **beg ) ) (*beg)++;
  while( *end > *beg && IsSpace( (*end)[-1] ) ) (*end)--;
}

/* Finds the last entry of vals named [nb, ne); returns 1 and the bounds of its value. */
static int Lookup( const wch *vals, const wch *nb, const wch *ne, const wch **vb, const wch **ve )
{
  int found = 0;
  const wch *p = vals;
  while( *p )
  {
    const wch *eb = p, *eq = 0, *ee;
    while( *p && *p != ';' ) { if( !eq && *p == '=' ) eq = p; p++; }
    ee = p;
    if( *p ) p++;
    if( eq )
    {
      const wch *kb = eb, *ke = eq;
      Trim( &kb, &ke );
      if( ke - kb == ne - nb )
      {
        const wch *a = kb, *b = nb;
        while( a < ke && *a == *b ) { a++; b++; }
        if( a == ke ) { *vb = eq + 1; *ve = ee; found = 1; }
      }
    }
  }
  return found;
}

static double Name( Ctx *c, const wch *nb, const wch *ne )
{
  const wch *vb, *ve;
  double res = 0;
  if( !Lookup( c->vals, nb, ne, &vb, &ve ) ) { c->err = EVAL_NO_NAME; return 0; }
  c->err = EvalText( vb, ve, c->vals, c->depth + 1, &res );
  return res;
}

/* A number in the invariant form: digits, an optional fraction, an optional exponent. */
static double Number( Ctx *c )
{
  static locale_t s_C = 0;
  char buf[128];
  size_t n = 0;
  const wch *p = c->p;
  while( p < c->end && IsDigit( *p ) && n < sizeof(buf)-1 ) buf[n++] = (char)*p++;
  if( p < c->end && *p == '.' && n < sizeof(buf)-1 ) { buf[n++] = '.'; p++; }
  while( p < c->end && IsDigit( *p ) && n < sizeof(buf)-1 ) buf[n++] = (char)*p++;
  if( n == 0 || (n == 1 && buf[0] == '.') ) { c->err = EVAL_SYNTAX; return 0; }
  if( p < c->end && (*p == 'e' || *p == 'E') )
  {
    const wch *q = p + 1;
    if( q < c->end && (*q == '+' || *q == '-') ) q++;
    if( q < c->end && IsDigit( *q ) && n < sizeof(buf)-2 )
    {
      buf[n++] = 'e';
      p++;
      if( *p == '+' || *p == '-' ) buf[n++] = (char)*p++;
      while( p < c->end && IsDigit( *p ) && n < sizeof(buf)-1 ) buf[n++] = (char)*p++;
    }
  }
  buf[n] = 0;
  c->p = p;
  if( !s_C ) s_C = newlocale( LC_NUMERIC_MASK, "C", (locale_t)0 );
  return strtod_l( buf, 0, s_C );
}

static void SkipSpace( Ctx *c )
{
  while( c->p < c->end && IsSpace( *c->p ) ) c->p++;
}

static double Factor( Ctx *c )
{
  double v;
  SkipSpace( c );
  if( c->p >= c->end ) { c->err = EVAL_SYNTAX; return 0; }
  if( *c->p == '-' ) { c->p++; return -Factor( c ); }
  if( *c->p == '+' ) { c->p++; return Factor( c ); }
  if( *c->p == '(' )
  {
    c->p++;
    v = Expr( c );
    SkipSpace( c );
    if( c->err ) return 0;
    if( c->p >= c->end || *c->p != ')' ) { c->err = EVAL_SYNTAX; return 0; }
    c->p++;
    return v;
  }
  if( IsDigit( *c->p ) || *c->p == '.' ) return Number( c );
  if( IsNameStart( *c->p ) )
  {
    const wch *nb = c->p;
    while( c->p < c->end && IsNameChar( *c->p ) ) c->p++;
    return Name( c, nb, c->p );
  }
  c->err = EVAL_SYNTAX;
  return 0;
}

static double Term( Ctx *c )
{
  double v = Factor( c );
  while( !c->err )
  {
    SkipSpace( c );
    if( c->p < c->end && *c->p == '*' ) { c->p++; v *= Factor( c ); }
    else if( c->p < c->end && *c->p == '/' )
    {
      double d;
      c->p++;
      d = Factor( c );
      if( !c->err && d == 0 ) c->err = EVAL_DIV_ZERO;
      else v /= d;
    }
    else break;
  }
  return v;
}

static double Expr( Ctx *c )
{
  double v = Term( c );
  while( !c->err )
  {
    SkipSpace( c );
    if( c->p < c->end && *c->p == '+' ) { c->p++; v += Term( c ); }
    else if( c->p < c->end && *c->p == '-' ) { c->p++; v -= Term( c ); }
    else break;
  }
  return v;
}

static int EvalText( const wch *beg, const wch *end, const wch *vals, int depth, double *res )
{
  Ctx c;
  const wch *vb, *ve;
  if( depth > MAX_DEPTH ) return EVAL_TOO_DEEP;
  Trim( &beg, &end );
  /* A whole text that is a listed name is taken as that name, even if it holds spaces or signs. */
  if( beg < end && Lookup( vals, beg, end, &vb, &ve ) ) return EvalText( vb, ve, vals, depth + 1, res );
  c.p = beg;
  c.end = end;
  c.vals = vals;
  c.depth = depth;
  c.err = EVAL_OK;
  *res = Expr( &c );
  SkipSpace( &c );
  if( !c.err && c.p != c.end ) c.err = EVAL_SYNTAX;
  return c.err;
}

/* Evaluates *pstrExpression against strVal into *pfVal; returns 0, or an EVAL_* error code with
   *pfVal left as it was. */
int BaseCalc_Evaluate2( wch **pstrExpression, const wch *strVal, double *pfVal )
{
  static const wch s_Empty[1] = { 0 };
  const wch *expr;
  double res = 0;
  int err;
  if( !pstrExpression || !*pstrExpression || !pfVal ) return EVAL_NO_ARG;
  if( !strVal ) strVal = s_Empty;
  expr = *pstrExpression;
  err = EvalText( expr, expr + Len( expr ), strVal, 0, &res );
  if( err == EVAL_OK ) *pfVal = res;
  return err;
}
